/*
 * Tests the damage chain on the first enemy. Each hit lands 5 units from the ship's stored
 * position in a chosen direction, and that direction picks the shield half and the armour face.
 * Damage is absorbed by the shield first, then the armour, then the core. The tests also follow
 * what comes after: the spark level, destruction with its explosion, sound and ejected pod, and
 * the shield flash and regrowth.
 */
using UnityEngine;
using Xunit;

public class DamageTests : Play
{
    ShipScript enemy;
    Vector3 at;

    /// <summary>
    /// Only the direction matters: the point is always 5 along it from the position stored in
    /// setup, whatever the ship has done since.
    /// </summary>
    void hit(Vector3 direction, int damage, GameObject firedby = null)
    {
        enemy.applydamage(at + direction * 5, damage, firedby);
    }

    void setup()
    {
        mission();
        enemy = demo.enemies[0].GetComponent<ShipScript>();
        at = demo.enemies[0].transform.position;
        run();
    }

    [Fact]
    public void the_shield_by_direction_absorbs_first_and_only_the_overflow_reaches_the_armour_face()
    {
        setup();
        // 13 points empty the front shield, and the 3 left over take the front armour to 0.7. That
        // fits 10-point layers. The core is not reached.
        hit(Vector3.forward, 13);
        ShipHealthPercentages h = enemy.getShipHealthPercentages();
        Assert.Equal(0f, h.shieldfront);
        Assert.Equal(1f, h.shieldrear);
        Assert.Equal(0.7f, h.armorfront);
        Assert.Equal(1f, enemy.getCorePercentage());

        // Abeam counts as behind for the shields; the armour face goes by the larger component.
        hit(new Vector3(-1, 0, 0), 13);
        h = enemy.getShipHealthPercentages();
        Assert.Equal(0f, h.shieldrear);
        Assert.Equal(0.7f, h.armorleft);
        Assert.Equal(1f, h.armorright);
        Assert.Equal(1f, h.armorrear);
    }

    [Fact]
    public void only_the_armour_overflow_reaches_the_core_and_sparks_follow_it()
    {
        setup();
        // 25 points are split 10 to the shield, 10 to the armour and 5 to the core. This leaves
        // the core at 0.5, which shows medium sparks.
        hit(Vector3.forward, 25);
        Assert.Equal(0.5f, enemy.getCorePercentage());
        run(0.04f);
        SparkScript sparks = demo.enemies[0].GetComponentInChildren<SparkScript>();
        Assert.False(sparks.low.activeSelf);
        Assert.True(sparks.med.activeSelf);
        // The shield has regrown a little, and its overflow is truncated: 4 reaches the core.
        hit(Vector3.forward, 5);
        run(0.04f);
        Assert.True(sparks.high.activeSelf);
        Assert.False(sparks.med.activeSelf);
    }

    [Fact]
    public void a_core_below_zero_destroys_the_ship_spawns_the_explosion_and_the_pod()
    {
        mission();
        enemy = demo.enemies[0].GetComponent<ShipScript>();
        at = demo.enemies[0].transform.position;
        enemy.force_eject = true;
        enemy.eject_prefab = demo.decoyprefab;
        run();
        // 30 points take the core to exactly 0, which the ship survives. The next 2 points take it
        // below zero, and that destroys it.
        hit(Vector3.forward, 30);
        run();
        Assert.False(enemy == null);
        hit(Vector3.forward, 2);
        run(0.1f);
        Assert.True(enemy == null);
        GameObject explosion = System.Array.Find(tagged("Untagged"), g => g.GetComponent<ShipExplosionScript>() != null);
        Assert.Equal(at, explosion.transform.position);
        Assert.NotNull(System.Array.Find(tagged("Untagged"), g => g.name == "One shot audio" && g.GetComponent<AudioSource>().clip.name == "boom"));
        GameObject pod = System.Array.Find(tagged("Untagged"), g => g.name == "decoy(Clone)");
        // With force_eject set, the pod (here the decoy prefab) leaves with an upward speed of 15,
        // checked to three decimals.
        Assert.Equal(15f, Vector3.Dot(pod.GetComponent<Rigidbody>().velocity, Vector3.up), 3);
        // The explosion object is gone after 20 s, so it removes itself.
        run(20);
        Assert.True(explosion == null);
    }

    [Fact]
    public void an_absorbed_hit_flashes_the_shield_which_then_regenerates()
    {
        setup();
        GameObject shield = demo.enemies[0].transform.Find("shield").gameObject;
        // 5 points half-empty the front shield. The flash still shows at 0.4 s and is hidden by
        // 0.6 s. By 2 s the shield has grown back to about 0.7.
        hit(Vector3.forward, 5);
        Assert.True(shield.activeSelf);
        run(0.4f);
        Assert.True(shield.activeSelf);
        run(0.2f);
        Assert.False(shield.activeSelf);
        run(1.4f);
        near(0.7f, enemy.getShipHealthPercentages().shieldfront, 0.03f);
    }
}
