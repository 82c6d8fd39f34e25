/*
 * Drives the ship viewer panel: the previous and next buttons step the ship holder to another
 * ship, refresh the name and description text from that ship's description, and play the click
 * sound. The return button hides the panel.
 */
using UnityEngine;
using TMPro;

public class ShipViewerPanelScript : MonoBehaviour
{

    public GameObject shipholder;
    ShipViewerShipHolderScript shipholderscript;


    public GameObject shipnameobject;
    public GameObject shipdescriptionobject;
    TextMeshProUGUI shipnametext;
    TextMeshProUGUI shipdescriptiontext;

    AudioSource audiosource;

    void Start()
    {
        shipholderscript = shipholder.GetComponent<ShipViewerShipHolderScript>();

        shipnametext = shipnameobject.GetComponent<TextMeshProUGUI>();
        shipdescriptiontext = shipdescriptionobject.GetComponent<TextMeshProUGUI>();
        updateText();
        audiosource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void onReturnButtonClick() {
        transform.gameObject.SetActive(false);
    }

    public void onPreviousButtonClick() {
        shipholderscript.prev();
        // Text is refreshed after the holder has changed its index, so it shows the newly active
        // ship.
        updateText();
        audiosource.Play();
    }

    public void onNextButtonClick() {
        shipholderscript.next();
        updateText();
        audiosource.Play();
    }

    void updateText() {
        ShipViewerDescirption currentship = shipholderscript.getCurrentShipDescription();
        shipnametext.text = currentship.shipname;
        // The description text object is optional.
        if (shipdescriptiontext != null) {
            shipdescriptiontext.text = currentship.description;
        }
    }


}
