/*
 * Moves a fired gun projectile straight along its facing at its weapon's max_velocity. On its
 * first collision it damages any ship it hits, credited to the shooter, and then destroys itself.
 */
using UnityEngine;

public class GunScript : MonoBehaviour {

    public int energy;

    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }

    /// <summary>
    /// Speed and direction are reset every physics step, so collisions cannot spin or deflect the
    /// shot.
    /// </summary>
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
        }

        Destroy(gameObject);
    }
}
