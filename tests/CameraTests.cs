using UnityEngine;
using Xunit;

public class CameraTests : Play
{
    Transform view => demo.maincamera.transform;

    [Fact]
    public void views_place_the_main_camera_and_show_the_cockpit_only_from_the_front()
    {
        mission();
        GameObject background = new GameObject("background");
        background.AddComponent<SpaceBackgroundCameraScript>();
        GameObject cockpitmesh = demo.player.transform.Find("cockpit").GetChild(0).gameObject;
        // Turned 90 degrees about y, the ship faces +x, its left is +z and its right is -z, which
        // the view directions below check.
        demo.player.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        run();
        game.onFrontViewEvent(press);
        run();
        Assert.Equal(demo.player.transform.Find("cockpit").position, view.position);
        near(1, view.forward.x);
        Assert.True(cockpitmesh.activeSelf);

        game.onLeftViewEvent(press);
        run();
        near(1, view.forward.z);
        Assert.False(cockpitmesh.activeSelf);
        // The background camera turns with the main view.
        near(1, background.transform.forward.z);
        game.onRightViewEvent(press);
        run();
        near(-1, view.forward.z);
        game.onRearViewEvent(press);
        run();
        near(-1, view.forward.x);

        // Mesh bounds reach 5: 15 behind and 40 above.
        game.onChaseViewEvent(press);
        run();
        Vector3 chase = view.position;
        // Negative x is behind the ship, since it faces +x.
        near(-15, chase.x, 0.1f);
        near(40, chase.y, 0.1f);
        Assert.False(cockpitmesh.activeSelf);
    }

    [Fact]
    public void the_autopilot_view_is_placed_once_ahead_and_turns_to_follow_the_ship()
    {
        mission();
        run();
        game.onNextTargetEvent(press);
        // With the enemy gone the autopilot can engage.
        demo.enemies[0].GetComponent<ShipScript>().applydamage(demo.enemies[0].transform.position, 100, demo.player);
        run(0.1f);
        game.onAutopilotEvent(press);
        run();
        // Collider extents 5,5,5: 4 times their length ahead, twice to the right.
        Vector3 placed = view.position;
        // The extents have length √75 ≈ 8.66, so the view sits near z 2034.6 and x 17.3.
        near(2000 + 4 * Mathf.Sqrt(75), placed.z, 0.1f);
        near(2 * Mathf.Sqrt(75), placed.x, 0.1f);
        near(1, Vector3.Dot(view.forward, (demo.player.transform.position - placed).normalized));
        game.onMaxSpeedEvent(press);
        run(1);
        // The ship has moved at full speed for a second, yet the view stays where it was first
        // placed.
        Assert.Equal(placed, view.position);
        near(1, Vector3.Dot(view.forward, (demo.player.transform.position - placed).normalized));
    }
}
