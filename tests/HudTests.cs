/*
 * Reads HUD parts by name after driving the mission through game-manager input. It checks text,
 * gauges, the target bracket and reticles in screen space, the parts that rear view hides, and the
 * damage and comms panels turning on and off. A second test checks the landing request in the
 * comms menu when a friendly capital ship is targeted.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : Play
{
    /// <summary>
    /// Anchored position of a named HUD part, used to compare the bracket and reticle positions.
    /// </summary>
    Vector2 at(string part) => hudpart(part).GetComponent<RectTransform>().anchoredPosition;

    [Fact]
    public void the_hud_follows_the_player_the_target_and_the_nav()
    {
        mission();
        run();
        game.onNextTargetEvent(press);
        // 0.02 + 0.98 + 0.02 s is just over one second, so the timer reads 00:00:01.
        run(0.98f);
        // One shot costs a tenth of the energy. A frame later the gauge is still between 0.9 and
        // 0.99.
        game.onFireEvent(press);
        run();
        Assert.Equal("Time: 00:00:01", text("timertext"));
        Assert.Equal("Dist: 150\nBandit 1 : Dralthi", text("targettext"));
        Assert.True(hudpart("targetshippanel").activeSelf);
        Assert.Equal("Laser", text("guntext"));
        Assert.Equal("Dart\n Ammo: 2", text("missiletext"));
        Assert.Equal("Set: 0", text("speedsettext"));
        Assert.Equal("Vel: 0", text("speedacttualtext"));
        Assert.Equal("Decoys: 2", text("decoytext"));
        Assert.Contains("Beta</color>\n<color=#0000FF>Distance:</color>\n<color=#00FF00>2000<", text("nextnavtext"));
        Assert.Equal(1f, hudpart("afterburnergaugeimg").GetComponent<Image>().fillAmount);
        Assert.InRange(hudpart("energygaugeimg").GetComponent<Image>().fillAmount, 0.9f, 0.99f);

        // The camera is in the cockpit, 1 up and 2 ahead: the target is just below the centre,
        // bracketed, with the reticles on the bracket's edges.
        Assert.True(hudpart("targetrectimage").activeSelf);
        near(0, at("targetrectimage").x);
        Assert.InRange(at("targetrectimage").y, -10, -1);
        RectTransform border = hudpart("targetrectimageborder").GetComponent<RectTransform>();
        Assert.InRange(border.sizeDelta.x, 50, 100);
        near(border.anchoredPosition.y + border.sizeDelta.y, at("missilereticletopimg").y);
        near(border.anchoredPosition.x + border.sizeDelta.x, at("missilereticlerightimg").x);
        Assert.Equal(Color.red, hudpart("targetrectimageborder").GetComponent<Image>().color);
        Assert.True(hudpart("nav_location_image").activeSelf);

        // Rear view hides the forward target bracket, the reticles and the nav marker.
        game.onRearViewEvent(press);
        run();
        Assert.False(hudpart("targetrectimage").activeSelf);
        Assert.False(hudpart("missilereticletopimg").activeSelf);
        Assert.False(hudpart("nav_location_image").activeSelf);

        game.onDamageReportEvent(press);
        game.onCommsEvent(press);
        run();
        Assert.StartsWith("Damage Report", text("damagetext"));
        Assert.Contains("Taunt", text("commsmenutext"));
        // A second press of each key turns its panel off and empties its text.
        game.onDamageReportEvent(press);
        game.onCommsEvent(press);
        run();
        Assert.Equal("", text("damagetext"));
        Assert.Equal("", text("commsmenutext"));

        // Launching one decoy takes the count shown from 2 to 1.
        game.onDecoyEvent(press);
        run();
        Assert.Equal("Decoys: 1", text("decoytext"));
    }

    [Fact]
    public void the_comms_menu_offers_landing_for_a_friendly_capital_ship()
    {
        mission();
        run();
        // The second press passes the first enemy and selects the capital ship, next in target
        // order.
        game.onNextTargetEvent(press);
        game.onNextTargetEvent(press);
        game.onCommsEvent(press);
        run();
        Assert.Contains("Request landing", text("commsmenutext"));
        Assert.Contains("Tiger's Claw", text("commsmenutext"));
    }
}
