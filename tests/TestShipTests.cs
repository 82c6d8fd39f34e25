/*
 * Builds a free-flying test ship with two weapon mounts and a child camera, with no mission. One
 * fire press spawns a bullet from each mount, and throttle drives the body at the set speed.
 * Steering and roll give angular velocity, with the camera kept behind and above.
 */
using UnityEngine;
using Xunit;

public class TestShipTests : Play
{
    [Fact]
    public void the_test_ship_fires_from_every_mount_flies_and_its_camera_follows()
    {
        GameObject bullet = Engine.Prefab("bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BoxCollider>();
        GameObject ship = new GameObject("test ship");
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<BoxCollider>().size = Vector3.one * 4;
        TestScript script = ship.AddComponent<TestScript>();
        script.speed = 100;
        script.rotate_speed = 1;
        script.camera_follow = 20;
        // Mounts at x -2 and 2, so each shot starts from its own side of the ship.
        for (int i = 0; i < 2; i++)
        {
            GameObject mount = MissionDemo.child(ship, "mount", "mount");
            mount.transform.localPosition = new Vector3(i * 4 - 2, 0, 0);
            mount.AddComponent<MountScript>().weapon = bullet;
        }
        GameObject camera = MissionDemo.child(ship, "camera");
        camera.AddComponent<Camera>();
        run();

        // A Started context comes before the press, yet only two bullets exist. So only the
        // Performed press fires, once per mount.
        script.onFireEvent(new UnityEngine.InputSystem.InputAction.CallbackContext(UnityEngine.InputSystem.InputActionPhase.Started));
        script.onFireEvent(press);
        GameObject[] shots = System.Array.FindAll(tagged("Untagged"), g => g.name == "bullet(Clone)");
        Assert.Equal(2, shots.Length);
        Assert.Equal(new Vector3(2, 0, 3), shots[1].transform.position);

        script.onThrottleEvent(value(1f));
        run(0.2f);
        Assert.Equal(100, script.current_speed);
        // After 0.2 s of throttle, both the script's speed and the body's speed are 100.
        Assert.Equal(100, ship.GetComponent<Rigidbody>().velocity.magnitude, 3);

        script.onSteerEvent(value(new Vector2(1, 0)));
        script.onRollEvent(value(1f));
        run();
        Rigidbody body = ship.GetComponent<Rigidbody>();
        near(1, Vector3.Dot(body.angularVelocity, ship.transform.up));
        near(-1, Vector3.Dot(body.angularVelocity, ship.transform.forward));
        // The camera ends camera_follow (20) behind the ship and 10 above it.
        near(0, Vector3.Distance(camera.transform.position, ship.transform.position - ship.transform.forward * 20 + ship.transform.up * 10));
    }
}
