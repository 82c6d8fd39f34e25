/*
 * Checks that once a mission starts, the game manager and the mission agree on the player and the
 * camera sits at the cockpit. Input routed through the game manager reaches the ship, the HUD and
 * the pause menu.
 */
using UnityEngine;
using Xunit;

public class GameStartTests : Play
{
    [Fact]
    public void the_game_manager_hands_on_the_player_and_routes_its_input()
    {
        mission();
        run();
        Assert.Equal(demo.player, game.getPlayer());
        Assert.Equal(demo.player, demo.mission.GetComponent<MissionScript>().getPlayer());
        Assert.Equal(demo.player.transform.Find("cockpit").position, demo.maincamera.transform.position);
        Assert.Equal("", text("commsmenutext"));

        game.onThrottleEvent(value(1f));
        // 0.1 s of full throttle is five frames of 5 steps each, shown as 25.
        run(0.1f);
        Assert.Equal("Set: 25", text("speedsettext"));

        game.onMenuEvent(press);
        Assert.True(demo.ingamemenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }
}
