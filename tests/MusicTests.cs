/*
 * Follows the music manager's clip choice through the mission. Combat music plays at the start and
 * the kill music after a kill. The no-enemies music follows about 3 s later. Success music comes 3
 * s after the last kill, once autopilot has moved to the final navpoint.
 */
using UnityEngine;
using Xunit;

public class MusicTests : Play
{
    [Fact]
    public void combat_then_kill_music_then_no_enemies_then_success()
    {
        mission();
        MusicManagerScript music = demo.musicmanager.GetComponent<MusicManagerScript>();
        AudioSource source = demo.musicmanager.GetComponent<AudioSource>();
        run();
        Assert.Equal(music.combatmusic, source.clip);

        demo.enemies[0].GetComponent<ShipScript>().applydamage(demo.enemies[0].transform.position, 100, demo.player);
        // The kill music is still playing after 2.9 s and has been replaced by 3.1 s.
        run(2.9f);
        Assert.Equal(music.playergotkillmusic, source.clip);
        run(0.2f);
        Assert.Equal(music.no_enemies, source.clip);

        game.onAutopilotEvent(press);
        run();
        demo.enemies[1].GetComponent<ShipScript>().applydamage(demo.enemies[1].transform.position, 100, demo.player);
        run(0.1f);
        Assert.Equal(music.playergotkillmusic, source.clip);
        run(3);
        Assert.Equal(music.mission_complete_success, source.clip);
    }
}
