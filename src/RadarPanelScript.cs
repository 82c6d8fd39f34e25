/*
 * Draws a radar of every object tagged "ship" or "missile", placed relative to the player craft.
 * Start builds a fixed pool of pip images under this panel. Each LateUpdate finds the player (the
 * craft whose ShipScript has isPlayer set) and its target, hides every pip, then moves one pip
 * onto each other craft, up to numpips. A pip's place comes from the craft's direction on the
 * player's right and up axes. Its colour comes from alignment, and its size shows whether it is
 * the current target.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class RadarPanelScript : MonoBehaviour
{

    public int forwardradius = 38;
    public int behindradius = 45;

    /// <summary>
    /// Pool of pips built once in Start and reused every frame; the counter x in LateUpdate hands
    /// out the next free one.
    /// </summary>
    private List<GameObject> shippips;
    /// <summary>
    /// Upper bound on contacts drawn; other craft beyond this many in one frame get no pip.
    /// </summary>
    private const int numpips = 30;

    public GameObject pip_prefab;

    // Use this for initialization
    void Start()
    {

        shippips = new List<GameObject>();
        for (int i = 0; i < numpips; i++)
        {
            GameObject o = GameObject.Instantiate(pip_prefab);
            shippips.Add(o);
            o.transform.SetParent(transform, false);
            o.SetActive(false);
        }
    }

    void LateUpdate()
    {

        Vector2 position;


        GameObject target = null;
        GameObject[] ships = GameObject.FindGameObjectsWithTag("ship");
        GameObject[] missiles = GameObject.FindGameObjectsWithTag("missile");

        GameObject[] craft = ships.Concat(missiles).ToArray();


        // Stays null if no craft has isPlayer set; the radar then shows no pips.
        GameObject player = null;
        // If more than one craft has isPlayer set, the last one found wins, along with its target.
        foreach (GameObject o in craft)
        {
            ShipScript ship = o.GetComponent<ShipScript>();
            if (ship != null && ship.isPlayer)
            {
                player = o;
                target = ship.getTarget();
            }
        }


        // Every pip is hidden first, so pips used last frame but not needed now disappear.
        foreach (GameObject o in shippips)
        {
            o.SetActive(false);
        }

        if (player == null)
        {
            return;
        }

        int x = 0;
        foreach (GameObject o in craft)
        {
            if (o != player && x < numpips)
            {

                Vector3 vector = o.transform.position - player.transform.position;
                // Only direction is kept, so range to the craft has no effect on where its pip
                // lands.
                vector.Normalize();

                Vector2 dotfwdright = new Vector2(Vector3.Dot(vector, player.transform.right), Vector3.Dot(vector, player.transform.up));


                // Ahead of the player, the right/up components (length 0 to 1) scale into a disc
                // of forwardradius: dead ahead is the centre and directly abeam reaches 38.
                if (Vector3.Dot(vector, player.transform.forward) >= 0.0f)
                {
                    position.x = dotfwdright.x * forwardradius;
                    position.y = dotfwdright.y * forwardradius;
                }
                else
                {

                    float linex;
                    float liney;

                    // Behind the player the pip lands in the ring between the two radii, at
                    // behindradius - dist*(behindradius - forwardradius): with dist 0.5 that is 45
                    // - 0.5*7 = 41.5, so craft nearer dead astern sit further out.
                    float dist = Mathf.Sqrt(dotfwdright.x * dotfwdright.x + dotfwdright.y * dotfwdright.y);
                    float radiusdist = behindradius - forwardradius;
                    linex = dotfwdright.x * behindradius / dist;
                    liney = dotfwdright.y * behindradius / dist;

                    position.x = linex - dotfwdright.x * radiusdist;
                    position.y = liney - dotfwdright.y * radiusdist;

                }

                GameObject shippip = shippips[x];
                x++;
                shippip.SetActive(true);
                shippip.GetComponent<RectTransform>().anchoredPosition = position;

                // Craft without a ShipScript are drawn yellow; an alignment that matches none of
                // the three checks leaves the pip's previous colour.
                ShipScript shipscript = o.GetComponent<ShipScript>();
                if (shipscript != null)
                {
                    if (shipscript.alignment == Alignment.ALIGN_NEUTRAL)
                    {
                        shippip.GetComponent<Image>().color = Color.grey;
                    }
                    if (shipscript.alignment == Alignment.ALIGN_FRIENDLY)
                    {
                        Color color = new Color();
                        color.r = 0;
                        color.g = .70196f;
                        color.b = 1f;
                        color.a = 1f;

                        if (shipscript.isCapShip)
                        {
                            shippip.GetComponent<Image>().color = color;
                        }
                        else
                        {
                            shippip.GetComponent<Image>().color = Color.blue;
                        }
                    }
                    if (shipscript.alignment == Alignment.ALIGN_ENEMY)
                    {
                        shippip.GetComponent<Image>().color = Color.red;
                    }
                }
                else
                {
                    shippip.GetComponent<Image>().color = Color.yellow;

                }


                // Scale is set on every pip each frame because pips are reused; the player's
                // target is drawn larger.
                if (o == target)
                {
                    Vector3 scale = new Vector3(1.2f, 1.2f, 1.2f);
                    shippip.transform.localScale = scale;
                }
                else
                {
                    Vector3 scale = new Vector3(0.7f, 0.7f, 0.7f);
                    shippip.transform.localScale = scale;
                }
            }
        }
    }
}
