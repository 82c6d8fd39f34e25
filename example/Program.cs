/*
 * Drives the demo by script. Main builds MissionDemo, then alternates GameManagerScript input
 * calls with run(), which steps frames and prints new comm captions, cleared waves and the
 * mission's completion. lastcaption, wavecleared and complete persist across run() calls, so each
 * event prints once. It ends by holding full throttle and max speed until the active scene is
 * LandingCutscene.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the demo mission: the engine stand-in runs frames, and the player's input reaches the
/// GameManagerScript callbacks as Unity's Input System would hand it on.
/// </summary>
public static class Program
{
    static MissionDemo demo;
    static GameManagerScript game;
    static string lastcaption = "";
    /// <summary>
    /// There is one flag per wave in MissionDemo, indexed by wave.
    /// </summary>
    static bool[] wavecleared = new bool[2];
    static bool complete;

    /// <summary>
    /// The Performed phase, which isPressed accepts as a press.
    /// </summary>
    static InputAction.CallbackContext press = new InputAction.CallbackContext(InputActionPhase.Performed);

    static string text(string name) {
        return demo.hud.transform.Find(name).GetComponent<TextMeshProUGUI>().text;
    }

    static void show(string moment) {
        Console.WriteLine("-- " + moment + " at " + text("timertext"));
        foreach (string name in new[] { "targettext", "nextnavtext", "guntext", "missiletext", "speedsettext", "speedacttualtext" }) {
            Console.WriteLine("   " + text(name).Replace("\n", " | "));
        }
    }

    // Runs frames and tells what changes: comm captions, cleared waves, the mission's end.
    static void run(float seconds) {
        // Steps 50 frames per requested second, so run(0.5f) steps 25 frames.
        for (int i = 0; i < seconds * 50; i++) {
            Engine.Frame();
            string caption = text("commstext");
            // A caption prints only when it changes and is not empty. The empty caption between
            // lines resets lastcaption, so a repeated line prints again.
            if (caption != lastcaption && caption.Length > 0) {
                Console.WriteLine("   comms: " + caption);
            }
            lastcaption = caption;
            for (int w = 0; w < demo.waves.Count; w++) {
                if (!wavecleared[w] && demo.waves[w].activeInHierarchy && demo.waves[w].GetComponent<WaveScript>().isComplete()) {
                    wavecleared[w] = true;
                    Console.WriteLine("   wave at nav " + (w + 1) + " cleared");
                }
            }
            if (!complete && demo.mission.GetComponent<MissionScript>().isComplete()) {
                complete = true;
                Console.WriteLine("   mission complete");
            }
        }
    }

    // Fires the guns at the target until it is destroyed.
    static void shootdown(GameObject enemy) {
        // A destroyed object compares equal to null, so the loop ends once the enemy is destroyed.
        // Each pass fires once, then runs 25 frames.
        while (enemy != null) {
            game.onFireEvent(press);
            run(0.5f);
        }
    }

    public static void Main() {
        demo = new MissionDemo();
        game = demo.gamemanager.GetComponent<GameManagerScript>();
        run(1);
        show("launch");

        game.onNextTargetEvent(press);
        run(0.1f);
        show("target selected");

        shootdown(demo.enemies[0]);
        show("first enemy down");

        game.onAutopilotEvent(press);
        run(0.5f);
        show("autopilot to Beta");

        game.onNextTargetEvent(press);
        game.onFireMissileEvent(press);
        run(1);
        shootdown(demo.enemies[1]);
        show("second enemy down");

        // Throttle value 1, which onThrottleEvent reads back through ReadValue<float>.
        game.onThrottleEvent(new InputAction.CallbackContext(InputActionPhase.Performed, 1f));
        game.onMaxSpeedEvent(press);
        while (SceneManager.GetActiveScene().name != "LandingCutscene") {
            run(0.5f);
        }
        show("in the landing zone");
        Console.WriteLine("scene loaded: " + SceneManager.GetActiveScene().name);
    }
}
