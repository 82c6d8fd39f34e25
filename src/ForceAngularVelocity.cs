using UnityEngine;

/// <summary>
/// Resets angular velocity to a fixed value every frame, overriding physics spin.
/// </summary>
public class ForceAngularVelocity : MonoBehaviour
{
    public Vector3 ang_velocity;
    

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        transform.GetComponent<Rigidbody>().angularVelocity = ang_velocity;
    }
}
