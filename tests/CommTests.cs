/*
 * Follows ship comms from event to HUD. A friendly-fire hit and a kill each queue a captioned
 * line, and the HUD shows the lines in turn, with caption, video state and frame colour, then
 * clears them. A second test builds a Comms by itself to check the line lookups.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class CommTests : Play
{
    [Fact]
    public void friendly_fire_and_a_kill_queue_lines_that_the_hud_shows_in_turn()
    {
        mission();
        // Placed at z 60, ahead of the player at the start, so the first shot can reach it and
        // raise the friendly-fire line added below.
        GameObject wingman = demo.ship(null, "Rapier", "Spirit", Alignment.ALIGN_FRIENDLY, new Vector3(0, 0, 60));
        CommLine line = new CommLine { caption = "Watch your fire!", audio = MissionDemo.clip("line", 1), video = new VideoClip() };
        wingman.GetComponent<ShipScript>().commsobject.GetComponent<Comms>().friendlyfire_lines.Add(line);
        run();
        game.onFireEvent(press);
        run(0.3f);
        Assert.Equal("<color=#00FF00>[Spirit] Watch your fire!</color>", text("commstext"));
        Assert.True(hudpart("Video Player").GetComponent<VideoPlayer>().isPlaying);
        Assert.Equal(Color.blue, hudpart("videoframe").GetComponent<RawImage>().color);

        // The kill line waits behind the wingman's line. At 0.5 s Spirit is still shown; by 1 s
        // the bandit's line has replaced it, with no video and a red frame; 2.2 s later the text
        // is empty.
        demo.enemies[0].GetComponent<ShipScript>().applydamage(demo.enemies[0].transform.position, 100, demo.player);
        Assert.Equal(demo.musicmanager.GetComponent<MusicManagerScript>().playergotkillmusic, demo.musicmanager.GetComponent<AudioSource>().clip);
        run(0.5f);
        Assert.Contains("Spirit", text("commstext"));
        run(0.5f);
        Assert.Equal("<color=#00FF00>[Bandit 1] No! Not like this!</color>", text("commstext"));
        Assert.False(hudpart("Video Player").activeSelf);
        Assert.Equal(Color.red, hudpart("videoframe").GetComponent<RawImage>().color);
        run(2.2f);
        Assert.Equal("", text("commstext"));
    }

    [Fact]
    public void a_ship_without_lines_says_an_empty_line()
    {
        Comms comms = new Comms();
        // A Comms with no lines still returns a CommLine, whose caption is null.
        Assert.Null(comms.getDeadLine().caption);
        comms.eject_lines.Add(new CommLine { caption = "Ejecting!" });
        Assert.Equal("Ejecting!", comms.getEjectLine().caption);
    }
}
