/*
 * Base class for the tests. The constructor resets the engine, so no objects or time carry over
 * between tests, and parallel runs are turned off. mission() builds the demo mission and caches
 * its game manager and player ship. run() advances frames and fails on any script error. The other
 * helpers build input contexts and find HUD parts and tagged objects.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene; most play the example's mission scene.
/// </summary>
public abstract class Play
{
    protected MissionDemo demo;
    protected GameManagerScript game;
    protected ShipScript player;

    /// <summary>
    /// Performed and Canceled contexts stand for a key press and release in the input callbacks.
    /// </summary>
    protected static readonly InputAction.CallbackContext press = new InputAction.CallbackContext(InputActionPhase.Performed);
    protected static readonly InputAction.CallbackContext release = new InputAction.CallbackContext(InputActionPhase.Canceled);

    protected Play() { Engine.Reset(); }

    /// <summary>
    /// A Performed context carrying a value, such as a throttle float or a steering Vector2.
    /// </summary>
    protected static InputAction.CallbackContext value(object v) => new InputAction.CallbackContext(InputActionPhase.Performed, v);

    protected void mission()
    {
        demo = new MissionDemo();
        game = demo.gamemanager.GetComponent<GameManagerScript>();
        player = demo.player.GetComponent<ShipScript>();
    }

    // Runs frames as the engine would; no script may have thrown.
    protected static void run(float seconds = 0.02f)
    {
        Engine.Run(seconds);
        Assert.Empty(Engine.errors);
    }

    protected string text(string name) => demo.hud.transform.Find(name).GetComponent<TextMeshProUGUI>().text;
    protected GameObject hudpart(string name) => demo.hud.transform.Find(name).gameObject;
    protected static int count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    protected static GameObject[] tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    protected static void near(float expected, float actual, float tolerance = 0.01f) =>
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
}
