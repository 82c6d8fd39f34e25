/*
 * Shows a ship silhouette with four armour bars and two shield bars. Start caches the Image of
 * each named child. hudscript then calls updateShip every frame for both the player panel and the
 * target panel. updateShip sets the sprite and fill amounts, and tints the silhouette with one of
 * three Inspector colours chosen by hull fraction.
 */
using UnityEngine;
using UnityEngine.UI;


public class shiptargetpanelcript : MonoBehaviour
{

    Image shipimageimage;
    Image armortopimage;
    Image armorrearimage;
    Image armorleftimage;
    Image armorrightimage;

    Image shieldfrontimage;
    Image shieldrearimage;

    public Color damage_heavy_color;
    public Color damage_medium_color;
    public Color damage_light_color;

    // Use this for initialization
    void Start()
    {
        GameObject o;
        o = transform.Find("shipimage").gameObject;
        GameObject armorleftimageobject = transform.Find("armorleft").gameObject;
        GameObject armorrightimageobject = transform.Find("armorright").gameObject;
        GameObject armorrearimageobject = transform.Find("armorrear").gameObject;
        GameObject armortopimageobject = transform.Find("armortop").gameObject;

        // The child named "shieldtop" shows the front shield and "shieldbottom" the rear shield.
        GameObject shieldfrontimageobject = transform.Find("shieldtop").gameObject;
        GameObject shieldrearimageobject = transform.Find("shieldbottom").gameObject;

        shipimageimage = o.GetComponent<Image>();
        armortopimage = armortopimageobject.GetComponent<Image>();
        armorleftimage = armorleftimageobject.GetComponent<Image>();
        armorrightimage = armorrightimageobject.GetComponent<Image>();
        armorrearimage = armorrearimageobject.GetComponent<Image>();
        shieldfrontimage = shieldfrontimageobject.GetComponent<Image>();
        shieldrearimage = shieldrearimageobject.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each fraction is used as an Image fill amount, so the caller passes values from 0 to 1.
    /// </summary>
    public void updateShip(Sprite sprite, float armorleftpercent, float armorrightpercent, float armortoppercent, float armorrearpercent, float shieldfrontpercent, float shieldrearpercent, float hull_percentage)
    {

        shipimageimage.sprite = sprite;
        armortopimage.fillAmount = armortoppercent;
        armorrearimage.fillAmount = armorrearpercent;
        armorleftimage.fillAmount = armorleftpercent;
        armorrightimage.fillAmount = armorrightpercent;
        shieldfrontimage.fillAmount = shieldfrontpercent;
        shieldrearimage.fillAmount = shieldrearpercent;

        // Hull below 0.25 is heavy damage and below 0.5 is medium; 0.3 gives medium, while exactly
        // 0.5 or more gives light.
        if (hull_percentage < 0.25f)
        {
            shipimageimage.color = damage_heavy_color;
        } 
        else if (hull_percentage < 0.50f)
        {
            shipimageimage.color = damage_medium_color;
        }
        else
        {
            shipimageimage.color = damage_light_color;
        } 
    }

}
