/*
 * Prototype ship controller driven by Input System callbacks. The callbacks only store the latest
 * input values, and FixedUpdate reads them each physics step to drive the Rigidbody, while Update
 * snaps a child camera behind the ship. Firing spawns one projectile for each direct child tagged
 * "mount".
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class TestScript : MonoBehaviour
{
    public float speed;
    public float current_speed;
    public float rotate_speed;
    public float camera_follow;

    
    public void onFireEvent(InputAction.CallbackContext obj)
    {
        // Ignoring the started and canceled phases means one press fires once instead of once per
        // phase.
        if (obj.canceled || obj.phase == InputActionPhase.Started) return;

        
        Debug.Log(obj.ToString());
        
        int n = 0; 
        foreach (Transform child in transform)
        {

            if (child.tag=="mount")
            {
                GameObject bullet = Instantiate(child.GetComponent<MountScript>().weapon);
                bullet.transform.rotation = child.rotation;
                // Spawning three units ahead of the mount, and ignoring collision with the ship
                // below, keeps the projectile from hitting its own shooter.
                bullet.transform.position = child.position + child.forward * 3;
                
                Rigidbody rb = bullet.GetComponent<Rigidbody>();
                rb.velocity = rb.transform.forward*40;
                rb.angularVelocity = Vector3.zero;
                Physics.IgnoreCollision(bullet.GetComponent<Collider>(), GetComponent<Collider>());
                Debug.Log("spawning weapon " + n);
                n++; 
            }
        }

    }

    private Vector2 steering_input;
    private float roll_input;

    public void onRollEvent(InputAction.CallbackContext obj)
    {
        // The axis value is negated, so roll turns the opposite way to the raw input sign.
        roll_input = (-obj.ReadValue<float>());
        Debug.Log("Pressed the roll button " + roll_input);
    }

    private float throttle_input;
    public void onThrottleEvent(InputAction.CallbackContext obj)
    {
        throttle_input = obj.ReadValue<float>();
    }
    public void onSteerEvent(InputAction.CallbackContext obj)
    {
        Vector2 input = obj.ReadValue<Vector2>();
        Debug.Log("Pressed teh move button " + input.x + " " + input.y);
        steering_input = input;
    }


    private void FixedUpdate()
    {
        Rigidbody rb = GetComponent<Rigidbody>();

        if (throttle_input !=0)
        {
            // Speed changes by 10 per physics step per unit of throttle and is clamped to [0,
            // speed]. For example, a throttle of 0.5 raises 0 to 50 in 10 steps. Zero throttle
            // holds the current speed.
            current_speed += 10*throttle_input;
            if (current_speed < 0)
            {
                current_speed = 0;
            }
            if(current_speed >= speed)
            {
                current_speed = speed;
            }
        }
        
        // Velocity is overwritten every step, so the ship always travels along its facing.
        rb.velocity = transform.forward * current_speed;
        // Steering y pitches about the right axis, x yaws about the up axis, and roll turns about
        // the forward axis, each scaled by rotate_speed.
        rb.angularVelocity = transform.right * rotate_speed * steering_input.y + transform.up * rotate_speed * steering_input.x + transform.forward * rotate_speed * roll_input;
    }

    // Update is called once per frame
	private void Update()
    {
        Camera camera = transform.GetComponentInChildren<Camera>();
        // The camera sits camera_follow units behind and 10 units above the ship, with the same
        // rotation.
        camera.transform.position = transform.position - transform.forward*(camera_follow) + transform.up * 10;
        camera.transform.rotation = transform.rotation;
    }
}
