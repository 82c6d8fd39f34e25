/*
 * Checks the radar: one active pip for each other visible craft, coloured by side, scaled and
 * placed by direction. No more than 30 pips show when more craft exist.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RadarTests : Play
{
    [Fact]
    public void each_other_craft_gets_a_pip_by_direction_and_side()
    {
        mission();
        // The capital ship is moved behind and to the right of the player, at (100, 0, -100).
        demo.capship.transform.position = new Vector3(100, 0, -100);
        run();
        game.onNextTargetEvent(press);
        game.onFireMissileEvent(press);
        run();
        GameObject[] pips = demo.hud.transform.Find("radar").Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();
        Assert.Equal(3, pips.Length);

        GameObject enemy = pips.Single(p => p.GetComponent<Image>().color.Equals(Color.red));
        // The enemy dead ahead maps to the centre of the radar.
        Assert.Equal(new Vector2(0, 0), enemy.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(1.2f, enemy.transform.localScale.x);

        // Behind and to the right: in the ring between the two radii.
        GameObject capship = pips.Single(p => p.GetComponent<Image>().color.b == 1 && p.GetComponent<Image>().color.r == 0);
        Vector2 position = capship.GetComponent<RectTransform>().anchoredPosition;
        Assert.InRange(position.x, 38, 45);
        Assert.Equal(0.7f, capship.transform.localScale.x);

        Assert.Single(pips, p => p.GetComponent<Image>().color.Equals(Color.yellow));

        // More craft than pips: the first 30 are drawn.
        for (int i = 0; i < 30; i++) MissionDemo.child(null, "rock", "ship");
        run();
        Assert.Equal(30, demo.hud.transform.Find("radar").Cast<Transform>().Count(t => t.gameObject.activeSelf));
    }
}
