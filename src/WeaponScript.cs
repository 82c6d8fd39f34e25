/*
 * Holds a projectile's stats and display sprites, records the firing ship for damage credit, and
 * plays the firing sound once, at the spawn point, on its first frame.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {

    public string weaponname;

    public bool can_damage_capships;
    public float max_velocity;
    public int range;
    public int damage;

    public AudioClip firesound;
    bool audio_played;

    public Sprite sprite;
    public Sprite fullgunssprite;

    /// <summary>
    /// Set by ShipScript.createWeapon; null when never set.
    /// </summary>
    GameObject firedby;

    // Start is called before the first frame update
    void Start() {
        
    }

    public void setFiredBy(GameObject newfiredby) {
        this.firedby = newfiredby;
    }

    public GameObject getFiredBy() {
        return firedby;
    }

    // Update is called once per frame
    void Update() {
        if (!audio_played) {
            audio_played = true;
            AudioSource.PlayClipAtPoint(firesound, this.transform.position);
        }
    }
}
