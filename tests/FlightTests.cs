/*
 * Drives the player's flight through the game manager's input callbacks and reads the results from
 * ShipScript and the Rigidbody. It covers throttle steps and capped acceleration, and the
 * max-speed and afterburner overrides with their fuel, sound and plume. It also checks the
 * steering and roll axes with their angular acceleration limit, and how a collision and a capital
 * ship affect throttle.
 */
using UnityEngine;
using Xunit;

public class FlightTests : Play
{
    [Fact]
    public void throttle_sets_speed_in_steps_and_acceleration_is_capped()
    {
        mission();
        run();
        game.onThrottleEvent(value(1f));
        run(0.2f);
        game.onThrottleEvent(release);
        // Ten steps of 5 each; the 50/s acceleration needs a second to reach it.
        Assert.Equal(50, player.getSetVelocity());
        Assert.InRange(player.getActualVelocity(), 9, 11);
        // 1.2 s more lets the actual speed reach the set 50 and stay there, and the ship has moved
        // past z 40 by then.
        run(1.2f);
        Assert.Equal(50, player.getActualVelocity());
        Assert.True(demo.player.transform.position.z > 40);

        // Max speed sets 100 and holds it: further throttle input leaves the set speed at 100.
        game.onMaxSpeedEvent(press);
        run();
        Assert.Equal(100, player.getSetVelocity());
        game.onThrottleEvent(value(1f));
        run(0.2f);
        Assert.Equal(100, player.getSetVelocity());
    }

    [Fact]
    public void afterburner_raises_speed_burns_fuel_and_feeds_the_plume()
    {
        mission();
        run();
        game.onMaxSpeedEvent(press);
        game.onAfterburnerEvent(press);
        run(1);
        // The afterburner doubles the set speed to 200. One second of burn uses a tenth of the
        // fuel. The plume's start lifetime rises to 4.
        Assert.Equal(200, player.getSetVelocity());
        near(0.9f, player.getAfterburnerPercentage());
        Assert.True(demo.player.GetComponent<AudioSource>().isPlaying);
        near(4f, demo.player.GetComponentInChildren<ParticleSystem>().main.startLifetime.constant);

        // Releasing the afterburner drops back to the max speed of 100 and stops its sound.
        game.onAfterburnerEvent(release);
        run();
        Assert.Equal(100, player.getSetVelocity());
        Assert.False(demo.player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void steering_up_pitches_about_right_and_steering_right_yaws_about_up()
    {
        mission();
        Rigidbody body = demo.player.GetComponent<Rigidbody>();
        run();
        game.onSteerEvent(value(new Vector2(0, 1)));
        run();
        // One step of the 180 degree/s² cap.
        near(3.6f * Mathf.Deg2Rad, Vector3.Dot(body.angularVelocity, demo.player.transform.right), 0.001f);
        near(0, Vector3.Dot(body.angularVelocity, demo.player.transform.up), 0.001f);
        // The rate settles at 90 deg/s. At the 180 deg/s² cap that takes 0.5 s, well inside the
        // second run here.
        run(1);
        near(90 * Mathf.Deg2Rad, body.angularVelocity.magnitude);

        game.onSteerEvent(value(new Vector2(1, 0)));
        run(1);
        near(90 * Mathf.Deg2Rad, Vector3.Dot(body.angularVelocity, demo.player.transform.up));

        game.onSteerEvent(value(new Vector2(0, 0)));
        game.onRollEvent(value(1f));
        run(1);
        // A positive roll input gives a negative rate about the forward axis.
        near(-90 * Mathf.Deg2Rad, Vector3.Dot(body.angularVelocity, demo.player.transform.forward));
    }

    [Fact]
    public void a_collision_locks_the_controls_and_capital_ships_skip_flight()
    {
        mission();
        // The rock, 4 wide at z 6, overlaps the player at the start. The contact keeps the set
        // speed at 0 through 0.2 s of full throttle, and throttle takes effect by 0.3 s.
        GameObject rock = new GameObject("rock");
        rock.AddComponent<Rigidbody>();
        rock.AddComponent<BoxCollider>().size = Vector3.one * 4;
        rock.transform.position = new Vector3(0, 0, 6);
        ShipScript capship = demo.capship.GetComponent<ShipScript>();
        run();
        // Full throttle sent straight to the capital ship leaves its set speed at 0.
        capship.onThrottleEvent(1);
        game.onThrottleEvent(value(1f));
        run(0.2f);
        Assert.Equal(0, player.getSetVelocity());
        run(0.1f);
        Assert.True(player.getSetVelocity() > 0);
        Assert.Equal(0, capship.getSetVelocity());
    }
}
