/*
 * Runs one ship: the on...Event methods store steering, roll and throttle input, and FixedUpdate
 * turns them into a forward force and rate-limited angular velocity. Update regenerates energy and
 * shields, drains afterburner fuel and drives spark and thruster effects. Start must run first, as
 * it fills the current stats and sorts the direct children into shield, cockpit, spark and weapon
 * mount objects. Hits arrive through applydamage, which passes damage through a shield, then one
 * armour facing, then the core, and destroys the ship when the core overflows. Weapon selection
 * cycles through gun types, a full-guns mode and missile mounts.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipScript : MonoBehaviour {

    /// <summary>
    /// Sentinel value of guntype_current meaning every gun mount fires at once; real gun types are
    /// indices into guntypes starting at 0.
    /// </summary>
    private static readonly int FULLGUNS = -1;

    public bool force_eject;
    public GameObject eject_prefab;

    /// <summary>
    /// Set by setAfterBurner; switches FixedUpdateForces to the afterburner speed and acceleration
    /// and makes Update drain afterburner_fuel_current.
    /// </summary>
    bool afterburning;

    public bool isCapShip;
    public string shipname;
    public string pilot;

    [HideInInspector]
    public Comms comms;
    public GameObject commsobject;

    public int front_armor_max;
    public int rear_armor_max;
    public int left_armor_max;
    public int right_armor_max;

    public int front_shield_max;
    public int rear_shield_max;
    public int shield_regen_rate;

    public int core_max;

    public bool isPlayer;
    public Alignment alignment;

    public int energy_max;
    public int energy_recharge_rate;

    public int decoy_max;
    public Sprite sprite;

    public GameObject decoyprefab;

    public AudioClip shieldsound;
    public AudioClip armorsound;

    public GameObject explosionprefab;

    /// <summary>
    /// Maximum roll, pitch and yaw rates and the angular acceleration limit, all in degrees,
    /// converted to radians in FixedUpdateOriginalSetAngVelocities.
    /// </summary>
    public float roll;
    public float pitch;
    public float yaw;
    public float angular_acceleration;

    /// <summary>
    /// Normal top speed and acceleration; the afterburner fields replace them while afterburning is
    /// on.
    /// </summary>
    public float velocity_max;
    public float acceleration;
    public float afterburner_velocity_max;
    public float afterburner_acceleration;
    public float afterburner_fuel;

    // Current stats
    int decoy_current;
    int rear_armor_current;
    int left_armor_current;
    int right_armor_current;
    int front_armor_current;
    /// <summary>
    /// Shields are floats so the per-frame regeneration in Update can add fractions; overflow
    /// damage from them is truncated back to int.
    /// </summary>
    float front_shield_current;
    float rear_shield_current;
    float afterburner_fuel_current;
    int core_current;

    GameObject shieldgameobject;
    /// <summary>
    /// Time.time until which the shield visual stays active after a shield hit; Update hides it
    /// after that.
    /// </summary>
    float shieldshowendtime;

    /// <summary>
    /// Target forward speed chosen with the throttle, kept between 0 and the current top speed by
    /// FixedUpdateForces.
    /// </summary>
    private float set_speed;

    public float rotate_speed;

    private Vector2 steering_input;
    private float roll_input;
    private float throttle_input;

    private ThrusterScript[] thrusters;

    public GameObject target;

    GameObject mycockpitmesh;

    float current_energy;

    /// <summary>
    /// Distinct weapon names of the gun mounts; guntype_current indexes this list or holds
    /// FULLGUNS.
    /// </summary>
    List<string> guntypes;
    int guntype_current;

    /// <summary>
    /// Index into missilemounts of the mount that fires next; only nextMissile changes it.
    /// </summary>
    int missilemountindex_current;
    List<GameObject> gunmounts;
    List<GameObject> missilemounts;

    List<SparkScript> sparks;

    MusicManagerScript musicmanager;
    CommQueue commqueue;

    public string getPilotOrShipName() {
        // An unset or empty pilot name falls back to the ship name.
        if (pilot == null || pilot.Length == 0) {
            return shipname;
        }
        return pilot;
    }

    public float getEnergyPercent() {
        // Ratio of current to maximum energy, e.g. 50 of 200 gives 0.25.
        return this.current_energy / energy_max;
    }

    public GameObject getTarget() {
        return this.target;
    }

    void Start() {
        sparks = new List<SparkScript>();

        core_current = core_max;
        afterburner_fuel_current = afterburner_fuel;

        // Without a linked comms object, a new Comms is created so the friendly-fire, eject and
        // death lines still have a source.
        if (commsobject == null) {
            comms = new Comms();
        } else {
            comms = commsobject.GetComponent<Comms>();
        }

        controls_disabled_collision = false;

        // Music manager and comm queue are optional lookups; either stays null when no object
        // carries the tag.
        GameObject m = GameObject.FindGameObjectWithTag("musicmanager");
        GameObject c = GameObject.FindGameObjectWithTag("CommQueue");
        if (c != null) {
            commqueue = c.GetComponent<CommQueue>();
        }

        if (m != null) {
            musicmanager = m.GetComponent<MusicManagerScript>();
        }

        // Thruster scripts anywhere under the ship, not only direct children, get their size from
        // Update.
        thrusters = GetComponentsInChildren<ThrusterScript>();

        decoy_current = decoy_max;

        // Prepare dictionary for guns
        guntype_current = 0;
        missilemountindex_current = 0;
        // The set keeps each gun weapon name once, so several mounts carrying the same gun make
        // one selectable type.
        HashSet<string> guntypeset = new HashSet<string>();
        gunmounts = new List<GameObject>();
        missilemounts = new List<GameObject>();
        // Only direct children are examined; a mount is sorted by the tag of the weapon prefab it
        // carries, and weapons tagged neither missile nor gun go into neither list.
        foreach (Transform child in transform) {
            GameObject obj = child.gameObject;
            if (obj.tag == "shield") {
                shieldgameobject = obj;
            } else if (obj.tag == "cockpit") {
                // The first child of the cockpit object is what setCockpitMeshEnabled shows or
                // hides.
                mycockpitmesh = obj.transform.GetChild(0).gameObject;
            } else if (obj.tag == "mount") {
                GameObject weapon = obj.GetComponent<MountScript>().weapon;
                if (weapon.tag == "missile") {
                    missilemounts.Add(obj);
                } else if (weapon.tag == "gun") {
                    WeaponScript weapscript = weapon.GetComponent<WeaponScript>();
                    guntypeset.Add(weapscript.weaponname);
                    gunmounts.Add(obj);
                }
            } else if (obj.tag == "Spark") {
                SparkScript script = obj.GetComponent<SparkScript>();
                sparks.Add(script);
            }
        }


        // Set std atrributes
        front_armor_current = front_armor_max;
        left_armor_current = left_armor_max;
        right_armor_current = right_armor_max;
        rear_armor_current = rear_armor_max;

        front_shield_current = front_shield_max;
        rear_shield_current = rear_shield_max;

        current_energy = energy_max;

        // The list order follows the set's enumeration, so the order nextGun cycles through is not
        // tied to mount order.
        guntypes = new List<string>(guntypeset);
    }

    /// <summary>
    /// Spawns a decoy at the ship's position while any remain; with none left the call does
    /// nothing.
    /// </summary>
    public void onDecoyEvent() {
        if (decoy_current > 0) {
            GameObject decoy = GameObject.Instantiate(decoyprefab);
            decoy.transform.position = transform.position;
            decoy_current--;
        }

    }

    // Applies the damage and returns the amount of damage that exceed shields
    int applyDamageToShields(Vector3 unitvector_damage, int damageamount) {
        // A positive dot product means the hit point lies in the front half of the ship, so the
        // front shield takes it; zero or negative goes to the rear shield.
        float dot = Vector3.Dot(unitvector_damage, this.transform.forward);
        float damage_left = 0;
        if (dot > 0) {
            front_shield_current -= damageamount;
            if (front_shield_current < 0) {
                // Overflow is passed on as int, truncating fractions: a shield at 2.5 hit for 10
                // drops to -7.5, so 7 is returned for the armour.
                damage_left = -front_shield_current;
                this.front_shield_current = 0;
            }
        } else {
            this.rear_shield_current -= damageamount;
            if (rear_shield_current < 0) {
                damage_left = -rear_shield_current;
                this.rear_shield_current = 0;
            }
        }
        return (int)damage_left;
    }

    /// <summary>
    /// Takes damage from the core and returns how far it would have gone below zero; a core brought
    /// to exactly 0 returns 0.
    /// </summary>
    int applyDamageToCore(Vector3 unitvector_damage, int damageamount) {
        int damage_left = 0;
        core_current -= damageamount;
        if (core_current < 0) {
            damage_left = -core_current;
            core_current = 0;
        }
        return damage_left;
    }

    int applyDamageToArmor(Vector3 unitvector_damage, int damageamount) {
        float dot = Vector3.Dot(unitvector_damage, this.transform.forward);
        float right_dot = Vector3.Dot(unitvector_damage, this.transform.right);

        int damage_left = 0;
        // The facing is chosen by whichever of the forward and right components is larger in
        // magnitude, ties going to the sides: forward 0.8 with right 0.6 lands on the front
        // armour, forward 0.6 with right 0.8 on the right.
        if (Mathf.Abs(dot) > Mathf.Abs(right_dot)) {
            if (dot > 0) {
                front_armor_current -= damageamount;
                if (front_armor_current < 0) {
                    // Damage beyond this facing's remaining armour is returned; the other facings
                    // are not touched even when this one is empty.
                    damage_left = -front_armor_current;
                    front_armor_current = 0;
                }
            } else {
                rear_armor_current -= damageamount;
                if (rear_armor_current < 0) {
                    damage_left = -rear_armor_current;
                    rear_armor_current = 0;
                }
            }
        } else {
            if (right_dot > 0) {
                right_armor_current -= damageamount;
                if (right_armor_current < 0) {
                    damage_left = -right_armor_current;
                    right_armor_current = 0;
                }
            } else {
                left_armor_current -= damageamount;
                if (left_armor_current < 0) {
                    damage_left = -left_armor_current;
                    left_armor_current = 0;
                }
            }
        }
        return damage_left;
    }

    /// <summary>
    /// Each value is current over max for that facing, e.g. 30 of 120 front armour gives 0.25; the
    /// casts keep the int divisions from truncating to 0.
    /// </summary>
    public ShipHealthPercentages getShipHealthPercentages() {
        ShipHealthPercentages temp;
        temp.armorfront = (float)front_armor_current / front_armor_max;
        temp.armorrear = (float)rear_armor_current / rear_armor_max;
        temp.armorleft = (float)left_armor_current / left_armor_max;
        temp.armorright = (float)right_armor_current / right_armor_max;
        temp.shieldfront = front_shield_current / front_shield_max;
        temp.shieldrear = rear_shield_current / rear_shield_max;
        return temp;
    }

    public float getCorePercentage() {
        return (float)core_current / core_max;
    }

    public void applydamage(Vector3 location, int damageamount, GameObject firedby) {
        // When a friendly ship is hit by a shot whose shooter is the player, a friendly-fire line
        // is queued; the damage is still applied.
        if (alignment == Alignment.ALIGN_FRIENDLY && firedby != null && firedby.GetComponent<ShipScript>().isPlayer) {
            CommLine l = this.comms.getFriendlyFireLine();
            l.alignment = this.alignment;
            l.speaker = getPilotOrShipName();
            commqueue.add(l);
        }

        // Direction from the ship's centre to the hit point; the shield and armour methods compare
        // it with the ship's axes to choose the facing.
        Vector3 unitvector_damage = location - this.transform.position;
        unitvector_damage.Normalize();
        int damagelefttoarmor = applyDamageToShields(unitvector_damage, damageamount);

        // Only what the shield did not absorb reaches the armour, and only what the armour did not
        // absorb reaches the core.
        if (damagelefttoarmor > 0) {
            int damagelefttocore = applyDamageToArmor(unitvector_damage, damagelefttoarmor);
            AudioSource.PlayClipAtPoint(armorsound, this.transform.position);

            // Damage applied to core
            if (damagelefttocore > 0) {
                // The ship is destroyed only when the damage exceeded what was left of the core;
                // force_eject decides the comm line and whether a pod is spawned.
                if (applyDamageToCore(unitvector_damage, damagelefttocore) > 0) {
                    doSelfDestruction(firedby, this.force_eject);
                }
            }
        } else {
            // A hit fully absorbed by the shield, including one bringing it exactly to 0, shows
            // the shield object for half a second and plays the shield sound; Update hides it
            // again.
            shieldshowendtime = Time.time + .5f;
            shieldgameobject.SetActive(true);
            AudioSource.PlayClipAtPoint(shieldsound, this.transform.position);
        }
    }

    public void setAfterBurner(bool on) {
        // The ship's AudioSource is the afterburner sound; the flag set here is read by
        // FixedUpdateForces and Update.
        AudioSource audioSource = GetComponent<AudioSource>();
        if (on) {
            audioSource.Play();
            this.afterburning = true;
        } else {
            audioSource.Stop();
            this.afterburning = false;
        }
    }
    
    void doSelfDestruction(GameObject firedby, bool eject) {
        GameObject temp = GameObject.Instantiate(explosionprefab);
        temp.transform.position = transform.position;
        // Music and death or eject comm lines are triggered only for kills by the player's ship.
        if (firedby != null && firedby.GetComponent<ShipScript>().isPlayer) {
            if (musicmanager != null) {
                musicmanager.onPlayerKilledEnemy();
            }

            CommLine l;

            if (eject) {
                l = this.comms.getEjectLine();
            } else {
                l = this.comms.getDeadLine();
            }

            l.alignment = this.alignment;
            l.speaker = getPilotOrShipName();
            commqueue.add(l);
        }

        if (eject && eject_prefab != null) {
            GameObject ejected = GameObject.Instantiate(eject_prefab);
            ejected.transform.position = transform.position;
            // VelocityChange gives the pod 15 units per second along the ship's up axis regardless
            // of its mass.
            ejected.GetComponent<Rigidbody>().AddForce(transform.up * 15f, ForceMode.VelocityChange);
        }

        Destroy(gameObject);
    }

    public int getNumDecoysRemaining() {
        return this.decoy_current;
    }

    /// <summary>
    /// Spawns a projectile at a mount: aligned with it, 3 units ahead, moving at 40 along its
    /// forward axis, marked with this ship as shooter, and ignoring collisions with this ship's own
    /// collider. GunScript and MissileScript replace that speed with their max_velocity on the next
    /// physics step.
    /// </summary>
    void createWeapon(GameObject weapon_prefab, Transform child) {
        GameObject weapon = GameObject.Instantiate(weapon_prefab);
        weapon.transform.rotation = child.rotation;
        weapon.GetComponent<WeaponScript>().setFiredBy(gameObject);
        weapon.transform.position = child.position + child.forward * 3f;

        Rigidbody rigidbody = weapon.GetComponent<Rigidbody>();

        rigidbody.velocity = rigidbody.transform.forward * 40f;
        rigidbody.angularVelocity = Vector3.zero;

        Collider weaponcollider = weapon.GetComponent<Collider>();
        Collider mycollider = this.GetComponent<Collider>();

        Physics.IgnoreCollision(weaponcollider, mycollider);
    }

    public void onFireMissileEvent() {
        if (missilemounts.Count == 0) {
            return;
        }
        // Only the selected mount fires; once its ammo is used up nothing fires until nextMissile
        // picks another mount.
        GameObject mount = missilemounts[missilemountindex_current];
        MountScript mscript = mount.GetComponent<MountScript>();

        if (mscript.ammo_remaining > 0) {
            GameObject missile_prefab = mscript.weapon;
            createWeapon(missile_prefab, mount.transform);
            mscript.ammo_remaining--;
        }

    }

    /// <summary>
    /// Walks the direct children rather than gunmounts; each matching gun fires only when energy is
    /// strictly above its cost, so 10 energy cannot pay a 10-energy gun, and guns are paid for in
    /// child order, so later ones can miss out when energy is low.
    /// </summary>
    public void onFireEvent() {
        foreach (Transform child in transform) {
            if (child.tag == "mount") {
                GameObject weapon = child.GetComponent<MountScript>().weapon;
                GunScript gun = weapon.GetComponent<GunScript>();
                WeaponScript weapscript = weapon.GetComponent<WeaponScript>();
                bool can_fire = false;
                if (guntype_current == FULLGUNS) {
                    can_fire = true;
                } else {
                    // Only gun mounts are matched against the type, so a ship without guns never
                    // indexes its empty guntypes.
                    can_fire = weapon.tag == "gun" && weapscript.weaponname == guntypes[guntype_current];
                }
                if (weapon.tag == "gun" && can_fire) {
                    if (current_energy > gun.energy) {
                        current_energy -= gun.energy;
                        createWeapon(weapon, child);
                    }
                }
            }
        }
    }

    public void onRollEvent(float input) {
        // Roll input is stored negated before FixedUpdateOriginalSetAngVelocities applies it about
        // the forward axis.
        this.roll_input = -input;
    }

    public void onThrottleEvent(float input) {
        throttle_input = input;
    }

    public void onSteerEvent(Vector2 value) {
        this.steering_input = value;
    }

    void FixedUpdateForces() {
        Rigidbody myrigidbody = GetComponent<Rigidbody>();
        float current_velocity_max;
        float current_acceleration;
        if (afterburning) {
            current_velocity_max = afterburner_velocity_max;
            current_acceleration = afterburner_acceleration;

            // Turning the afterburner on raises the set speed straight to the afterburner top
            // speed, unless it is already above the normal top speed.
            if (set_speed <= velocity_max) {
                set_speed = afterburner_velocity_max;
            }
        } else {
            current_velocity_max = velocity_max;
            current_acceleration = acceleration;
        }

        if (throttle_input != 0) {
            // Throttle changes the set speed by 5 per physics step per unit of input, e.g. 20
            // rising to 25 at full throttle, then it is clamped to 0 through the current top
            // speed.
            set_speed += 5f * throttle_input;
            if (set_speed < 0) {
                set_speed = 0;
            }

            if (set_speed >= current_velocity_max) {
                set_speed = current_velocity_max;
            }
        }

        // This clamp also runs without throttle input, pulling the set speed back to velocity_max
        // once the afterburner is off.
        if (set_speed >= current_velocity_max) {
            set_speed = current_velocity_max;
        }

        Vector3 curvelocity = myrigidbody.velocity;
        // The target is along the current forward axis, so sideways drift is also corrected.
        // Dividing the needed change by the step time gives the acceleration to reach it in one
        // step, capped at current_acceleration: from 40 towards 50 with a 0.02 s step, 500 is
        // needed and a cap of 20 applies.
        Vector3 deltavelocity = transform.forward * set_speed - curvelocity;
        deltavelocity /= Time.fixedDeltaTime;
        if (deltavelocity.magnitude > current_acceleration) {
            deltavelocity.Normalize();
            deltavelocity *= current_acceleration;
        }
        myrigidbody.AddForce(deltavelocity, ForceMode.Acceleration);
    }

    void FixedUpdateTorques2() {
        Rigidbody myrigidbody = GetComponent<Rigidbody>();
        // Rotates by Euler angles of rotate_speed times input times 180 degrees per second, pitch
        // from steering y, yaw from steering x, roll on z, moving the rotation directly instead of
        // setting velocities.
        Quaternion input = Quaternion.Euler(new Vector3(rotate_speed * steering_input.y * 180, rotate_speed * steering_input.x * 180, rotate_speed * roll_input * 180) * Time.deltaTime);
        myrigidbody.MoveRotation(myrigidbody.rotation * input);
    }

    float adjustDesiredAngVelocity(float desired_ang_velocity, float current_ang_vel, float ang_accel) {
        // Angular acceleration needed to reach the desired rate in one step; above the limit the
        // rate moves only ang_accel times the step towards it. E.g. desired 2, current 0, limit
        // 10, step 0.02: 100 is needed, so 0.2 is returned.
        float y_ang_accel_owed = (desired_ang_velocity - current_ang_vel) / Time.fixedDeltaTime;
        if (Mathf.Abs(y_ang_accel_owed) > ang_accel) {
            return current_ang_vel + Mathf.Sign(y_ang_accel_owed) * ang_accel * Time.fixedDeltaTime;
        }
        return desired_ang_velocity;
    }

    void FixedUpdateOriginalSetAngVelocities() {
        Rigidbody myrigidbody = GetComponent<Rigidbody>();
        // Roll, pitch, yaw and angular_acceleration are given in degrees and turned into radians.
        float roll_rad = Mathf.Deg2Rad * roll;
        float pitch_rad = Mathf.Deg2Rad * pitch;
        float yaw_rad = Mathf.Deg2Rad * yaw;
        float ang_accel = Mathf.Deg2Rad * angular_acceleration;

        Vector3 ang_vel = myrigidbody.angularVelocity;
        // The world-space angular velocity is split into components about the ship's own forward,
        // up and right axes so each can be limited separately and recombined below.
        float current_rotation_z = Vector3.Dot(ang_vel, this.transform.forward);
        float current_rotation_y = Vector3.Dot(ang_vel, this.transform.up);
        float current_rotation_x = Vector3.Dot(ang_vel, this.transform.right);

        // Inputs scale the maximum rates: full steering y gives the full pitch rate, steering x
        // the yaw rate, roll input the roll rate.
        float desired_rotation_z = roll_rad * roll_input;
        float desired_rotation_x = pitch_rad * steering_input.y;
        float desired_rotation_y = yaw_rad * steering_input.x;

        float adjusted_rotation_z = adjustDesiredAngVelocity(desired_rotation_z, current_rotation_z, ang_accel);
        float adjusted_rotation_x = adjustDesiredAngVelocity(desired_rotation_x, current_rotation_x, ang_accel);
        float adjusted_rotation_y = adjustDesiredAngVelocity(desired_rotation_y, current_rotation_y, ang_accel);

        // Setting angularVelocity directly replaces any spin from physics, such as from
        // collisions, with the limited rates.
        myrigidbody.angularVelocity = transform.right * adjusted_rotation_x + transform.up * adjusted_rotation_y + transform.forward * adjusted_rotation_z;

    }

    void FixedUpdateTorques() {
        Rigidbody myrigidbody = GetComponent<Rigidbody>();

        float current_rotation_y = myrigidbody.angularVelocity.y;
        // Differences between rotate_speed times input and the current world-axis rate components
        // are converted from degrees to radians and applied as an immediate velocity change about
        // the ship's local axes.
        float desired_rotation_y = rotate_speed * steering_input.x - current_rotation_y;

        float current_rotation_z = myrigidbody.angularVelocity.z;
        float desired_rotation_z = rotate_speed * roll_input - current_rotation_z;

        float current_rotation_x = myrigidbody.angularVelocity.x;
        float desired_rotation_x = rotate_speed * steering_input.y - current_rotation_x;

        myrigidbody.AddTorque(transform.right * (desired_rotation_x / 180f * Mathf.PI) + transform.up * (desired_rotation_y / 180f * Mathf.PI) + transform.forward * (desired_rotation_z / 180f * Mathf.PI), ForceMode.VelocityChange);
    }

    /// <summary>
    /// Set by OnCollisionEnter; while true, FixedUpdate applies no thrust or rotation control until
    /// controls_reenabled_time.
    /// </summary>
    bool controls_disabled_collision;
    float controls_reenabled_time;

    void FixedUpdate() {
        // Capital ships get no flight control here; their Update also skips sparks, thrusters,
        // recharge and regeneration.
        if (isCapShip) {
            return;
        }

        Rigidbody myrigidbody = GetComponent<Rigidbody>();

        // Disable controls temporarly after any impact for a short time to prevent crazy rotation
        if (controls_disabled_collision) {
            if (Time.time >= controls_reenabled_time) {
                controls_disabled_collision = false;
            }
        } else {
            FixedUpdateForces();
            FixedUpdateOriginalSetAngVelocities();
        }
    }

    void OnCollisionEnter(Collision collision) {
        // Projectile hits do not lock the controls; any other collision locks them for 0.25
        // seconds, restarting the timer on each new hit.
        if (collision.gameObject.CompareTag("missile") || collision.gameObject.CompareTag("gun")) {
            return;
        }

        controls_disabled_collision = true;
        controls_reenabled_time = Time.time + .25f;
    }

    void updateSparks() {
        float corepercent = this.getCorePercentage();

        SparkSize size;
        // Core fraction picks the spark level for every spark child: above 0.9 none, above 0.5
        // low, above 0.25 medium, else heavy; exactly 0.5 gives medium.
        if (corepercent > 0.9f) {
            size = SparkSize.SPARK_NONE;
        } else if (corepercent > 0.5f) {
            size = SparkSize.SPARK_LOW;
        } else if (corepercent > 0.25f) {
            size = SparkSize.SPARK_MEDIUM;
        } else {
            size = SparkSize.SPARK_HEAVY;
        }

        foreach (SparkScript spark in sparks) {
            spark.setSparkSize(size);
        }
    }

    void Update() {
        if (this.isCapShip) {
            return;
        }
        updateSparks();




        // Thruster particle lifetime follows set speed relative to the afterburner top speed, e.g.
        // 50 of 100 gives 0.5.
        float thrust_percent = set_speed / afterburner_velocity_max;
        foreach (ThrusterScript child in thrusters) {
            child.thurst_percentage = thrust_percent;

        }

        // Reset shields
        if (shieldgameobject.activeSelf && Time.time >= shieldshowendtime) {
            shieldgameobject.SetActive(false);
        }

        // Increase energy
        current_energy += energy_recharge_rate * Time.deltaTime;
        if (current_energy >= energy_max) {
            current_energy = energy_max;
        }

        // Increase shields
        front_shield_current += shield_regen_rate * Time.deltaTime;
        front_shield_current = Mathf.Min(front_shield_current, front_shield_max);

        rear_shield_current += shield_regen_rate * Time.deltaTime;
        rear_shield_current = Mathf.Min(rear_shield_current, rear_shield_max);

        // Apply afterburner
        if (afterburning) {
            // Fuel drains at 1 unit per second while afterburning and stops at 0.
            afterburner_fuel_current = Mathf.Max(0, afterburner_fuel_current - 1f * Time.deltaTime);
        }

    }

    public float getAfterburnerPercentage() {
        // Remaining fuel as a fraction of afterburner_fuel.
        return afterburner_fuel_current / afterburner_fuel;
    }

    public void setCockpitMeshEnabled(bool enabled) {
        this.mycockpitmesh.SetActive(enabled);
    }

    public WeaponDisplayInfo getCurrentMissileDisplayInfo() {
        WeaponDisplayInfo temp;
        if (missilemounts.Count == 0) {
            // An ammo count of -1 with empty name and null icon marks a ship without missile
            // mounts.
            temp.ammo_remaining = -1;
            temp.name = "";
            temp.icon = null;
            return temp;
        }
        GameObject mount = missilemounts[missilemountindex_current];
        MountScript script = mount.GetComponent<MountScript>();
        WeaponScript weapon = (script.weapon.GetComponent<WeaponScript>());
        temp.ammo_remaining = script.ammo_remaining;
        temp.icon = weapon.sprite;
        temp.name = weapon.weaponname;
        return temp;
    }

    public void nextMissile() {
        // Advances to the next missile mount, wrapping to the first after the last.
        missilemountindex_current++;
        if (missilemountindex_current >= missilemounts.Count) {
            missilemountindex_current = 0;
        }
    }

    public void nextGun() {
        // Cycles through the gun types and then full guns: with two types, 0 goes to 1, 1 to
        // FULLGUNS, and FULLGUNS back to 0.
        if (guntype_current == FULLGUNS) {
            guntype_current = 0;
            return;
        }

        if (guntype_current == guntypes.Count - 1) {
            guntype_current = FULLGUNS;
            return;
        }

        guntype_current++;
    }

    public WeaponDisplayInfo getCurrentGunDisplayInfo() {
        WeaponDisplayInfo temp;
        temp.ammo_remaining = -1;
        temp.name = "";
        temp.icon = null;
        // Full guns shows ammo -1 and the full-guns icon of the first gun mount's weapon;
        // otherwise name, icon and ammo come from the gun mounts whose weapon matches the selected
        // type, the last match winning.
        if (guntype_current == FULLGUNS) {

            temp.ammo_remaining = -1;
            temp.name = "Full Guns";

            if (gunmounts.Count != 0) {
                GameObject mount = gunmounts[0];
                MountScript script = mount.GetComponent<MountScript>();
                WeaponScript weapon = (script.weapon.GetComponent<WeaponScript>());
                temp.icon = weapon.fullgunssprite;
            }
        } else {
            foreach (GameObject mount in gunmounts) {
                string currentguntype = this.guntypes[this.guntype_current];
                MountScript script = mount.GetComponent<MountScript>();
                WeaponScript weapon = (script.weapon.GetComponent<WeaponScript>());
                if (weapon.weaponname == currentguntype) {
                    temp.ammo_remaining = script.ammo_remaining;
                    temp.name = weapon.weaponname;
                    temp.icon = weapon.sprite;
                }
            }
        }
        return temp;
    }

    public int getSetVelocity() {
        // Both speeds are truncated to whole units for display.
        return (int)set_speed;
    }

    public int getActualVelocity() {
        return (int)GetComponent<Rigidbody>().velocity.magnitude;
    }

    public void fullGuns() {
        this.guntype_current = FULLGUNS;
    }

    public void nextTarget() {
        // Candidates are all objects tagged ship except this one.
        List<GameObject> targets = new List<GameObject>(GameObject.FindGameObjectsWithTag("ship"));
        targets.Remove(gameObject);

        int index = -1;


        if (targets.Count == 0) {
            this.target = null;
            return;
        } else if (target == null) {
            index = 0;
        } else {
            // The current target's index plus one is taken, wrapping to 0; a target no longer in
            // the list leaves index at -1, so selection restarts at the first ship. With three
            // targets and the last selected, the next pick is index 0.
            for (int i = 0; i < targets.Count; i++) {
                if (targets[i] == target) {
                    index = i;
                }
            }
            index += 1;
            if (index >= targets.Count) {
                index = 0;
            }
        }

        target = targets[index];
        if (target == transform.gameObject) {
            index += 1;
            if (index >= targets.Count) {
                index = 0;
            }
            target = targets[index];
        }
    }

    public void setMaxSpeeds() {
        // Sets the target speed to the normal top speed; FixedUpdateForces then accelerates
        // towards it.
        this.set_speed = velocity_max;
    }
}
