/*
 * Builds four objects with no mission scene to check effect scripts that work alone. A thruster's
 * plume lifetime follows its thrust. A body is held at a fixed angular velocity. A trigger door
 * plays its clip when a body enters. A cutscene holder shows only the child named by shipname.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : Play
{
    [Fact]
    public void plume_spin_door_sound_and_cutscene_ship()
    {
        GameObject thruster = new GameObject("thruster");
        thruster.AddComponent<ParticleSystem>();
        thruster.AddComponent<ThrusterScript>().thurst_percentage = 0.5f;

        GameObject spinner = new GameObject("spinner");
        spinner.AddComponent<Rigidbody>();
        spinner.AddComponent<ForceAngularVelocity>().ang_velocity = new Vector3(0, 1, 0);

        GameObject door = new GameObject("door");
        door.AddComponent<BoxCollider>().isTrigger = true;
        AudioSource sound = door.AddComponent<AudioSource>();
        sound.clip = MissionDemo.clip("door", 1);
        door.AddComponent<DoorAudioScript>();
        GameObject walker = new GameObject("walker");
        walker.AddComponent<Rigidbody>();
        walker.AddComponent<BoxCollider>();
        // The walker starts 5 away, outside the door's trigger, so the door stays silent.
        walker.transform.position = new Vector3(0, 0, 5);

        GameObject switcher = new GameObject("switcher");
        switcher.AddComponent<CutsceneShipSwitcher>().shipname = "Rapier";
        foreach (string name in new[] { "Hornet", "Rapier" }) MissionDemo.child(switcher, name);

        run();
        near(2, thruster.GetComponent<ParticleSystem>().main.startLifetime.constant);
        Assert.False(switcher.transform.Find("Hornet").gameObject.activeSelf);
        Assert.True(switcher.transform.Find("Rapier").gameObject.activeSelf);
        run(0.5f);
        Assert.Equal(new Vector3(0, 1, 0), spinner.GetComponent<Rigidbody>().angularVelocity);
        Assert.False(sound.isPlaying);

        // Moving the walker's collider into the trigger volume is what starts the door sound on
        // the next frame.
        walker.transform.position = Vector3.zero;
        run();
        Assert.True(sound.isPlaying);
    }
}
