/*
 * Builds the whole demo scene in the constructor, and the order of its steps matters. The
 * explosion, decoy and weapon prefabs come first, because ship() reads explosionprefab and the
 * player's mounts and decoys take the others. The mission then gets two navpoints 2000 apart along
 * z, each with one wave holding one enemy made by ship(). The player, the capital ship, the
 * cameras, the HUD from buildhud(), the comm queue, the music, the hidden menu and the game
 * manager follow. Tags set through child() let other scripts find these objects, and the public
 * fields hold them for the driver.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// One small mission scene, built in code as a scene file would hold it: a mission of two
/// navpoints with one wave of one enemy each, the player's ship, a friendly capital ship with a
/// landing zone, the main camera, the HUD with its radar, a CommQueue, a music manager and the
/// GameManagerScript. Art is blank: sprites, clips and meshes are empty placeholders.
/// </summary>
public class MissionDemo
{
    public GameObject player;
    public GameObject mission;
    public GameObject capship;
    public GameObject hud;
    public GameObject maincamera;
    public GameObject ingamemenu;
    public GameObject gamemanager;
    public GameObject musicmanager;
    public List<GameObject> enemies = new List<GameObject>();
    public List<GameObject> waves = new List<GameObject>();

    public GameObject boltprefab;
    public GameObject missileprefab;
    public GameObject explosionprefab;
    public GameObject decoyprefab;

    /// <summary>
    /// Makes a mono clip at 1000 samples a second, so its length in seconds equals the argument:
    /// 0.2 gives 200 samples, which is 0.2 s.
    /// </summary>
    public static AudioClip clip(string name, float seconds) {
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    /// <summary>
    /// With worldPositionStays false the new object keeps its zero local position, so it starts at
    /// the parent's origin. A null parent leaves it at the scene root.
    /// </summary>
    public static GameObject child(GameObject parent, string name, string tag = "Untagged") {
        GameObject o = new GameObject(name);
        o.tag = tag;
        if (parent != null) {
            o.transform.SetParent(parent.transform, false);
        }
        return o;
    }

    /// <summary>
    /// A cube collider centred on the object, with every edge the given size.
    /// </summary>
    static void box(GameObject o, float size, bool trigger = false) {
        BoxCollider c = o.AddComponent<BoxCollider>();
        c.size = Vector3.one * size;
        c.isTrigger = trigger;
    }

    /// <summary>
    /// Builds a projectile prefab. The tag, damage and top speed come from the arguments, and each
    /// weapon gets a 0.2 s fire sound, two empty sprites, a Rigidbody and a 1-unit box collider.
    /// Callers add the GunScript or MissileScript themselves.
    /// </summary>
    static GameObject weapon(string name, string tag, int damage, float velocity) {
        GameObject o = Engine.Prefab(name);
        o.tag = tag;
        WeaponScript w = o.AddComponent<WeaponScript>();
        w.weaponname = name;
        w.damage = damage;
        w.max_velocity = velocity;
        w.firesound = clip(name, 0.2f);
        w.sprite = new Sprite();
        w.fullgunssprite = new Sprite();
        o.AddComponent<Rigidbody>();
        box(o, 1);
        return o;
    }

    public MissionDemo() {
        explosionprefab = Engine.Prefab("explosion");
        explosionprefab.AddComponent<ShipExplosionScript>().explosionsound = clip("boom", 1);
        decoyprefab = Engine.Prefab("decoy");
        decoyprefab.AddComponent<Rigidbody>();
        // The Laser does 8 damage at 300 speed with GunScript energy 10. The Dart does 30 damage
        // at 200 and is handed the explosion prefab made above.
        boltprefab = weapon("Laser", "gun", 8, 300);
        boltprefab.AddComponent<GunScript>().energy = 10;
        missileprefab = weapon("Dart", "missile", 30, 200);
        missileprefab.AddComponent<MissileScript>().explosion = explosionprefab;

        mission = child(null, "mission", "Mission");
        mission.AddComponent<MissionScript>().mission_name = "Demo";
        string[] navnames = { "Alpha", "Beta" };
        for (int i = 0; i < navnames.Length; i++) {
            GameObject nav = child(mission, "nav " + navnames[i], "NavPoint");
            // Navpoint i sits at 2000*i along z, so Alpha is at 0 and Beta at 2000, each with
            // radius 500.
            nav.transform.position = new Vector3(0, 0, 2000 * i);
            NavpointScript navscript = nav.AddComponent<NavpointScript>();
            navscript.navpoint_name = navnames[i];
            navscript.radius = 500;
            GameObject wave = child(nav, "wave", "Wave");
            wave.AddComponent<WaveScript>();
            waves.Add(wave);
            // The position is local to the wave, which sits at its nav's origin. Bandit 1
            // therefore ends up at z 150 and Bandit 2 at z 2150.
            GameObject enemy = ship(wave, "Dralthi", "Bandit " + (i + 1), Alignment.ALIGN_ENEMY, new Vector3(0, 0, 150));
            CommLine dead = new CommLine();
            dead.caption = "No! Not like this!";
            dead.audio = clip("dead", 2);
            // This is the only dead line, so the random pick in Comms.getDeadLine always returns
            // it.
            enemy.GetComponent<ShipScript>().commsobject.GetComponent<Comms>().dead_lines.Add(dead);
            enemies.Add(enemy);
        }

        player = ship(null, "Hornet", "Maniac", Alignment.ALIGN_FRIENDLY, Vector3.zero);
        ShipScript playerscript = player.GetComponent<ShipScript>();
        playerscript.isPlayer = true;
        playerscript.decoyprefab = decoyprefab;
        GameObject cockpit = child(player, "cockpit", "cockpit");
        cockpit.transform.localPosition = new Vector3(0, 1, 2);
        child(cockpit, "cockpit mesh");
        GameObject gunmount = child(player, "gun mount", "mount");
        MountScript guns = gunmount.AddComponent<MountScript>();
        guns.weapon = boltprefab;
        // -1 ammo: the gun draws energy and never runs out.
        guns.ammo_starting = -1;
        GameObject missilemount = child(player, "missile mount", "mount");
        MountScript missiles = missilemount.AddComponent<MountScript>();
        missiles.weapon = missileprefab;
        missiles.ammo_starting = 2;

        // The capital ship sits at (200, 0, 2400), 400 past Beta. isCapShip lets onCommsEvent
        // offer REQUEST_LANDING when this ship is targeted.
        capship = ship(null, "Tiger's Claw", "", Alignment.ALIGN_FRIENDLY, new Vector3(200, 0, 2400));
        capship.GetComponent<ShipScript>().isCapShip = true;
        GameObject landing = child(capship, "landing zone");
        // The zone lies 200 along -x from the ship, at world (0, 0, 2400) while the ship is
        // unrotated. Its 60-unit trigger spans x from -30 to 30 and z from 2370 to 2430.
        landing.transform.localPosition = new Vector3(-200, 0, 0);
        box(landing, 60, true);
        landing.AddComponent<LandingZone>();

        // Only this camera is tagged MainCamera, so Camera.main resolves to it when
        // GameManagerScript looks for the MainCameraScript.
        maincamera = child(null, "Main Camera", "MainCamera");
        maincamera.AddComponent<Camera>();
        maincamera.AddComponent<MainCameraScript>();
        GameObject targetcamera = child(null, "target camera");
        targetcamera.AddComponent<Camera>();
        targetcamera.AddComponent<TargetCameraScript>();
        GameObject background = child(null, "background camera");
        background.AddComponent<Camera>();
        background.AddComponent<SpaceBackgroundCameraScript>();

        hud = buildhud();

        // CommQueue.Start takes the AudioSource on this same object.
        GameObject commqueue = child(null, "comm queue", "CommQueue");
        commqueue.AddComponent<AudioSource>();
        commqueue.AddComponent<CommQueue>();

        musicmanager = child(null, "music", "musicmanager");
        musicmanager.AddComponent<AudioSource>();
        MusicManagerScript music = musicmanager.AddComponent<MusicManagerScript>();
        music.combatmusic = clip("combat", 30);
        music.playergotkillmusic = clip("kill", 3);
        music.mission_complete_success = clip("success", 30);
        music.no_enemies = clip("no enemies", 30);

        // The menu is built and then switched off; onMenuEvent switches it back on and sets
        // Time.timeScale to 0.
        ingamemenu = child(null, "in-game menu");
        ingamemenu.AddComponent<InGameMenuScript>().keysmenu = child(ingamemenu, "keys menu");
        ingamemenu.GetComponent<InGameMenuScript>().keysmenu.AddComponent<KeysMenuScript>();
        ingamemenu.SetActive(false);

        // The player, HUD and menu are set directly. Start finds the mission by its tag and the
        // camera through Camera.main, both made above.
        gamemanager = child(null, "game manager", "gamemanager");
        GameManagerScript game = gamemanager.AddComponent<GameManagerScript>();
        game.player = player;
        game.hud = hud;
        game.ingamemenu = ingamemenu;
    }

    /// <summary>
    /// Places the ship at a position local to parent, or as a root object when parent is null. It
    /// gets model, shield, thruster, sparks and comms children.
    /// </summary>
    public GameObject ship(GameObject parent, string shipname, string pilot, Alignment alignment, Vector3 position) {
        GameObject o = child(parent, shipname, "ship");
        o.transform.localPosition = position;
        // The HUD brackets the renderer on the first child.
        GameObject model = child(o, "model");
        // The mesh has 10-unit cube bounds. The ship's own MeshFilter shares this same Mesh
        // object, which matches the 10-unit box collider.
        model.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, Vector3.one * 10) };
        model.AddComponent<Renderer>();
        o.AddComponent<MeshFilter>().mesh = model.GetComponent<MeshFilter>().mesh;
        o.AddComponent<Rigidbody>();
        o.AddComponent<AudioSource>().clip = clip("afterburner", 10);
        box(o, 10);
        child(o, "shield", "shield").SetActive(false);
        GameObject thruster = child(o, "thruster");
        thruster.AddComponent<ParticleSystem>();
        thruster.AddComponent<ThrusterScript>();
        GameObject sparks = child(o, "sparks", "Spark");
        SparkScript spark = sparks.AddComponent<SparkScript>();
        spark.low = child(sparks, "low");
        spark.med = child(sparks, "medium");
        spark.high = child(sparks, "high");
        // commsobject points at this child; the constructor reaches each enemy's dead_lines
        // through it.
        GameObject comms = child(o, "comms");
        comms.AddComponent<Comms>();

        ShipScript s = o.AddComponent<ShipScript>();
        s.shipname = shipname;
        s.pilot = pilot;
        s.alignment = alignment;
        s.commsobject = comms;
        s.sprite = new Sprite();
        // Every shield facing, every armor facing and the core start at a maximum of 10. The
        // afterburner raises top speed from 100 to 200 and acceleration from 50 to 100.
        s.front_shield_max = s.rear_shield_max = 10;
        s.front_armor_max = s.rear_armor_max = s.left_armor_max = s.right_armor_max = 10;
        s.core_max = 10;
        s.shield_regen_rate = 1;
        s.energy_max = 100;
        s.energy_recharge_rate = 20;
        s.decoy_max = 2;
        s.pitch = s.yaw = s.roll = 90;
        s.angular_acceleration = 180;
        s.velocity_max = 100;
        s.acceleration = 50;
        s.afterburner_velocity_max = 200;
        s.afterburner_acceleration = 100;
        s.afterburner_fuel = 10;
        s.shieldsound = clip("shield", 0.2f);
        s.armorsound = clip("armor", 0.2f);
        s.explosionprefab = explosionprefab;
        return o;
    }

    /// <summary>
    /// The HUD is a 1920x1080 canvas. WorldToCanvasPosition scales by this sizeDelta, so viewport
    /// (0.75, 0.5) lands at (480, 0) from the centre.
    /// </summary>
    GameObject buildhud() {
        GameObject o = child(null, "hud", "hud");
        o.AddComponent<Canvas>();
        o.AddComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
        // Each text is a direct child with exactly this name, and the demo reads them back by name
        // through Transform.Find.
        foreach (string name in new[] { "videotext", "damagetext", "commsmenutext", "commstext", "guntext", "speedsettext", "speedacttualtext", "missiletext", "decoytext", "timertext", "targettext", "nextnavtext" }) {
            child(o, name).AddComponent<TextMeshProUGUI>();
        }
        foreach (string name in new[] { "videoleftimage", "videorightimage", "energygaugeimg", "afterburnergaugeimg", "autopilotimage", "GunImage", "MissileImage",
                "targetrectimage", "nav_location_image", "targetrectimageborder", "missilereticletopimg", "missilereticlebottomimg", "missilereticleleftimg", "missilereticlerightimg" }) {
            GameObject image = child(o, name);
            image.AddComponent<RectTransform>();
            image.AddComponent<Image>();
        }
        child(o, "videoframe").AddComponent<RawImage>();
        child(o, "Video Player").AddComponent<VideoPlayer>();
        // Both panels get the same seven Image parts and colours: red for heavy, yellow for medium
        // and blue for light damage.
        foreach (string name in new[] { "targetshippanel", "playershippanel" }) {
            GameObject panel = child(o, name);
            foreach (string part in new[] { "shipimage", "armorleft", "armorright", "armorrear", "armortop", "shieldtop", "shieldbottom" }) {
                child(panel, part).AddComponent<Image>();
            }
            shiptargetpanelcript panelscript = panel.AddComponent<shiptargetpanelcript>();
            panelscript.damage_heavy_color = Color.red;
            panelscript.damage_medium_color = Color.yellow;
            panelscript.damage_light_color = Color.blue;
        }
        GameObject radar = child(o, "radar");
        GameObject pip = Engine.Prefab("pip");
        pip.AddComponent<RectTransform>();
        pip.AddComponent<Image>();
        radar.AddComponent<RadarPanelScript>().pip_prefab = pip;
        o.AddComponent<hudscript>();
        return o;
    }
}
