using UnityEngine;

public class MountScript : MonoBehaviour {
    public int ammo_starting;
    public int ammo_remaining;

    public GameObject weapon;

    // Start is called before the first frame update
    void Start() {
        // Ammo resets to the starting value each time the mount starts.
        ammo_remaining = ammo_starting;
    }

    // Update is called once per frame
    void Update() {

    }
}
