/*
 * Builds a ship viewer by hand: a holder with three child ships, each with a name and description,
 * and a panel wired to the holder and two text objects. After start only the first ship shows,
 * with its name. Next and previous move one child at a time and wrap at both ends. Each move swaps
 * the shown child, updates the name and description, and plays the click.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class ShipViewerTests : Play
{
    [Fact]
    public void next_and_previous_cycle_the_ships_with_their_text_and_a_click()
    {
        GameObject holder = new GameObject("holder");
        holder.AddComponent<ShipViewerShipHolderScript>();
        foreach (string shipname in new[] { "Hornet", "Rapier", "Scimitar" })
        {
            GameObject ship = MissionDemo.child(holder, shipname);
            ShipViewerDescirption description = ship.AddComponent<ShipViewerDescirption>();
            description.shipname = shipname;
            description.description = "About the " + shipname;
        }
        GameObject panel = new GameObject("panel");
        ShipViewerPanelScript script = panel.AddComponent<ShipViewerPanelScript>();
        AudioSource click = panel.AddComponent<AudioSource>();
        click.clip = MissionDemo.clip("click", 0.1f);
        script.shipholder = holder;
        script.shipnameobject = MissionDemo.child(panel, "name");
        script.shipnameobject.AddComponent<TextMeshProUGUI>();
        script.shipdescriptionobject = MissionDemo.child(panel, "description");
        script.shipdescriptionobject.AddComponent<TextMeshProUGUI>();
        TextMeshProUGUI name = script.shipnameobject.GetComponent<TextMeshProUGUI>();
        run();
        Assert.Equal("Hornet", name.text);
        // Start shows only the first ship and sets its name without playing the click.
        Assert.False(holder.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(click.isPlaying);

        script.onNextButtonClick();
        Assert.Equal("Rapier", name.text);
        Assert.Equal("About the Rapier", script.shipdescriptionobject.GetComponent<TextMeshProUGUI>().text);
        Assert.True(holder.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(holder.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(click.isPlaying);

        // Two steps back from Rapier go through Hornet and wrap to Scimitar; one step forward from
        // the last wraps to Hornet.
        script.onPreviousButtonClick();
        script.onPreviousButtonClick();
        Assert.Equal("Scimitar", name.text);
        script.onNextButtonClick();
        Assert.Equal("Hornet", name.text);
    }
}
