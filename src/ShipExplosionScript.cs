/*
 * Plays the explosion sound at the object's position on start, then destroys the object once 20
 * seconds of Time.time have passed.
 */
using UnityEngine;

public class ShipExplosionScript : MonoBehaviour
{
    public AudioClip explosionsound;
    private float lifetime = 20;

    float start_time;

    void Start()
    {
        AudioSource.PlayClipAtPoint(explosionsound, transform.position);
        start_time = Time.time;
    }

    void Update()
    {
        if (Time.time >= start_time + lifetime) {
            Destroy(transform.gameObject);
        }
    }

}
