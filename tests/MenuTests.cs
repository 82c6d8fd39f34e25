/*
 * Checks the in-game menu and the simulator start screen. Opening the menu stops time so input has
 * no effect. The keys submenu opens and closes, returning resumes time, and quit raises a quit
 * request. The simulator's start button loads the mission scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void the_menu_pauses_time_until_return_and_offers_keys_and_quit()
    {
        mission();
        run();
        game.onMenuEvent(press);
        run();
        float paused = Time.time;
        GameObject keys = demo.ingamemenu.GetComponent<InGameMenuScript>().keysmenu;
        Assert.True(demo.ingamemenu.activeSelf);
        Assert.False(keys.activeSelf);
        // Throttle sent while paused leaves the set speed at 0, and Time.time does not move over a
        // second of frames.
        game.onThrottleEvent(value(1f));
        run(1);
        Assert.Equal(paused, Time.time);
        Assert.Equal(0, player.getSetVelocity());

        demo.ingamemenu.GetComponent<InGameMenuScript>().onShowKeysButtonClick();
        Assert.True(keys.activeSelf);
        keys.GetComponent<KeysMenuScript>().onReturnButtonClick();
        Assert.False(keys.activeSelf);
        demo.ingamemenu.GetComponent<InGameMenuScript>().onReturnButtonClick();
        Assert.False(demo.ingamemenu.activeSelf);
        // After return, 0.1 s of frames advances time and the throttle sent during the pause takes
        // effect.
        run(0.1f);
        Assert.True(Time.time > paused);
        Assert.True(player.getSetVelocity() > 0);

        demo.ingamemenu.GetComponent<InGameMenuScript>().onQuitButtonClick();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void the_simulator_start_loads_the_mission()
    {
        GameObject simulator = new GameObject("simulator");
        simulator.AddComponent<SimulatorScript>();
        run();
        simulator.GetComponent<SimulatorScript>().onStartButtonClick();
        Assert.Equal("MissionDemo1", SceneManager.GetActiveScene().name);
    }
}
