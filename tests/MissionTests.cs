/*
 * Plays a whole mission. A second wave is added under the first navpoint. Clearing each wave
 * reveals the next, and autopilot is allowed only once the navpoint is clear. Autopilot moves the
 * player to the next navpoint with its wave. The last kill completes the mission, and the landing
 * cutscene loads some seconds later. kill deals 100 damage from the player at the ship's own
 * position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MissionTests : Play
{
    void kill(GameObject ship) => ship.GetComponent<ShipScript>().applydamage(ship.transform.position, 100, demo.player);

    [Fact]
    public void waves_progress_autopilot_moves_the_wing_and_the_landing_zone_ends_the_mission()
    {
        mission();
        // A second wave at the first navpoint, shown once the first is clear.
        GameObject wave2 = MissionDemo.child(demo.waves[0].transform.parent.gameObject, "wave 2", "Wave");
        wave2.AddComponent<WaveScript>();
        // This ship stays hidden with its inactive wave until the first enemy dies.
        GameObject second = demo.ship(wave2, "Krant", "", Alignment.ALIGN_ENEMY, new Vector3(0, 50, 150));
        MissionScript missionscript = demo.mission.GetComponent<MissionScript>();
        run();
        Assert.Equal(demo.player, missionscript.getPlayer());
        Assert.False(wave2.activeSelf);
        Assert.False(demo.waves[1].activeSelf);

        kill(demo.enemies[0]);
        run(0.1f);
        Assert.True(wave2.activeSelf);
        Assert.False(missionscript.canAutoPilot());
        kill(second);
        run(0.1f);
        Assert.True(missionscript.canAutoPilot());
        Assert.True(hudpart("autopilotimage").activeSelf);

        // Next nav wraps round to the current one, where autopilot is not possible.
        game.onNextNavEvent(press);
        Assert.Equal("Alpha", missionscript.getNextNavInfo().navname);
        game.onAutopilotEvent(press);
        Assert.Equal(Vector3.zero, demo.player.transform.position);
        // The second press selects Beta. Autopilot there puts the player at z 2000, deactivates
        // the first navpoint's wave and activates the second's.
        game.onNextNavEvent(press);
        game.onAutopilotEvent(press);
        run();
        Assert.Equal(new Vector3(0, 0, 2000), demo.player.transform.position);
        Assert.False(demo.waves[0].activeInHierarchy);
        Assert.True(demo.waves[1].activeInHierarchy);
        Assert.True(demo.player.activeInHierarchy);
        Assert.False(missionscript.isComplete());

        kill(demo.enemies[1]);
        run(0.1f);
        Assert.True(missionscript.isComplete());
        game.onMaxSpeedEvent(press);
        // At max speed the landing cutscene has not loaded after 3 s but has loaded by 5 s.
        run(3);
        Assert.NotEqual("LandingCutscene", SceneManager.GetActiveScene().name);
        run(2);
        Assert.Equal("LandingCutscene", SceneManager.GetActiveScene().name);
    }
}
