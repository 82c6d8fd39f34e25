/*
 * Fires the player's weapons in the demo mission. It checks a gun bolt's owner, speed, energy cost
 * and hit, and the energy limit with gun cycling. It also checks limited-ammo missiles that
 * destroy the enemy, and decoys that launch only while any remain.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
    [Fact]
    public void a_bolt_flies_straight_and_damages_the_ship_it_hits()
    {
        mission();
        run();
        game.onFireEvent(press);
        // The bolt exists as soon as fire is pressed, before any frame has run.
        GameObject bolt = tagged("gun")[0];
        Assert.Equal(demo.player, bolt.GetComponent<WeaponScript>().getFiredBy());
        Assert.Equal(0, count("missile"));
        near(0.9f, player.getEnergyPercent());
        run(0.2f);
        near(300, bolt.GetComponent<Rigidbody>().velocity.magnitude);
        // At 300 speed the 150 to the enemy takes half a second, so the bolt has hit and been
        // removed by 0.5 s. By then the player's energy has fully recharged.
        run(0.3f);
        Assert.True(bolt == null);
        ShipHealthPercentages health = demo.enemies[0].GetComponent<ShipScript>().getShipHealthPercentages();
        Assert.InRange(health.shieldrear, 0.2f, 0.4f);
        Assert.Equal(1f, health.shieldfront);
        near(1f, player.getEnergyPercent());
    }

    [Fact]
    public void each_shot_pays_energy_and_guns_cycle_through_full_guns()
    {
        mission();
        ShipScript enemy = demo.enemies[0].GetComponent<ShipScript>();
        MissionDemo.child(demo.enemies[0], "missile mount", "mount").AddComponent<MountScript>().weapon = demo.missileprefab;
        run();
        // 100 energy at 10 a shot: the tenth shot would empty it, so it does not fire.
        for (int i = 0; i < 10; i++) game.onFireEvent(press);
        Assert.Equal(9, count("gun"));

        Assert.Equal("Laser", player.getCurrentGunDisplayInfo().name);
        // Next gun cycles Laser, Full Guns and back to Laser; the full-guns key selects Full Guns
        // directly.
        game.onNextGunEvent(press);
        Assert.Equal("Full Guns", player.getCurrentGunDisplayInfo().name);
        game.onNextGunEvent(press);
        Assert.Equal("Laser", player.getCurrentGunDisplayInfo().name);
        game.onFullGunsEvent(press);
        Assert.Equal("Full Guns", player.getCurrentGunDisplayInfo().name);

        // A ship with a missile mount and no guns fires nothing.
        enemy.onFireEvent();
        Assert.Equal(9, count("gun"));
        Assert.Equal(0, count("missile"));
    }

    [Fact]
    public void missiles_fire_while_ammo_lasts_and_explode_on_the_ship_they_hit()
    {
        mission();
        run();
        game.onNextMissileEvent(press);
        // Next missile selects the Dart, and one press leaves one missile in flight.
        game.onFireMissileEvent(press);
        Assert.Equal(1, count("missile"));
        run(1);
        // 30 damage: 10 to the shield, 10 to the armour, and the core left at exactly 0 holds.
        Assert.Equal(0f, demo.enemies[0].GetComponent<ShipScript>().getCorePercentage());
        game.onFireMissileEvent(press);
        run(1);
        Assert.True(demo.enemies[0] == null);
        // The two starting missiles are spent, so this press launches nothing and ammo shows 0.
        game.onFireMissileEvent(press);
        Assert.Equal(0, count("missile"));
        Assert.Equal(0, player.getCurrentMissileDisplayInfo().ammo_remaining);
        // One explosion for each missile hit and one for the ship destroyed.
        Assert.Equal(3, System.Array.FindAll(tagged("Untagged"), g => g.GetComponent<ShipExplosionScript>() != null).Length);
    }

    [Fact]
    public void decoys_launch_while_any_remain()
    {
        mission();
        run();
        // The player starts with two decoys. The third press finds none, and both launched decoys
        // exist after a frame.
        for (int i = 0; i < 3; i++) game.onDecoyEvent(press);
        Assert.Equal(0, player.getNumDecoysRemaining());
        run();
        Assert.Equal(2, System.Array.FindAll(tagged("Untagged"), g => g.name == "decoy(Clone)").Length);
    }
}
