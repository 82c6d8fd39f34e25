/*
 * Flies a missile straight ahead at its weapon's max_velocity. On hitting a ship it applies its
 * weapon's damage, credited to the shooter, and spawns an explosion; any collision destroys it.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour {

    public bool isSeeking;
    public float spoof_probability;
    public GameObject explosion;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void FixedUpdate() {
        Rigidbody myrigidbody = GetComponent<Rigidbody>();
        myrigidbody.velocity = transform.forward * GetComponent<WeaponScript>().max_velocity;
        myrigidbody.angularVelocity = Vector3.zero;
    }

    private void OnCollisionEnter(Collision collision) {
        GameObject collide = collision.collider.gameObject;
        if (collide.tag == "ship") {
            ShipScript ship = collide.GetComponent<ShipScript>();
            int damage = GetComponent<WeaponScript>().damage;
            ship.applydamage(collision.contacts[0].point, damage, GetComponent<WeaponScript>().getFiredBy());

            // The explosion appears only for ship hits; hitting anything else removes the missile
            // without one.
            GameObject temp = GameObject.Instantiate(explosion);
            temp.transform.position = transform.position;
        }

        Destroy(gameObject);
    }
}
