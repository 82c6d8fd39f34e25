/*
 * Builds a timeline with one video track holding two one-second clips, at 1 s and at 3 s, each
 * with a 0.5 s preload. The track sits on an object that also has a VideoPlayer. The tests check
 * each clip's preload, play and stop windows. They also check that the takeoff script loads the
 * mission when the 4 s timeline ends.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.Timeline;
using UnityEngine.Video;
using Xunit;

public class TimelineTests : Play
{
    VideoClip first = new VideoClip(), second = new VideoClip();

    GameObject director()
    {
        GameObject o = new GameObject("director");
        VideoScriptPlayableTrack track = new VideoScriptPlayableTrack();
        track.clips.Add(new TimelineClip { start = 1, duration = 1, asset = new VideoScriptPlayableAsset { videoClip = first, preloadTime = 0.5 } });
        track.clips.Add(new TimelineClip { start = 3, duration = 1, asset = new VideoScriptPlayableAsset { videoClip = second, preloadTime = 0.5 } });
        TimelineAsset timeline = new TimelineAsset();
        timeline.tracks.Add(track);
        o.AddComponent<VideoPlayer>();
        o.AddComponent<PlayableDirector>().playableAsset = timeline;
        return o;
    }

    [Fact]
    public void clips_are_prepared_in_their_preload_window_played_in_the_clip_and_stopped_after()
    {
        VideoPlayer player = director().GetComponent<VideoPlayer>();
        // The first clip's preload opens at 0.5 s. Nothing is set at 0.4 s; at 0.6 s the clip is
        // prepared but not playing; by 1.2 s it plays.
        run(0.4f);
        Assert.Null(player.clip);
        run(0.2f);
        Assert.Equal(first, player.clip);
        Assert.True(player.isPrepared);
        Assert.False(player.isPlaying);
        run(0.6f);
        Assert.True(player.isPlaying);
        // At 2.2 s, past the clip's end at 2 s, it is stopped and unprepared. By 2.6 s the second
        // clip is loaded in its preload window.
        run(1);
        Assert.False(player.isPlaying);
        Assert.False(player.isPrepared);
        run(0.4f);
        Assert.Equal(second, player.clip);
        Assert.False(player.isPlaying);
        run(0.6f);
        Assert.True(player.isPlaying);
        run(1);
        Assert.False(player.isPlaying);
    }

    [Fact]
    public void the_takeoff_timeline_loads_the_mission_when_it_ends()
    {
        director().AddComponent<TakeoffTimelineScript>();
        run(3.9f);
        // No scene is active at 3.9 s; the timeline's end at 4 s loads the mission scene.
        Assert.Null(SceneManager.GetActiveScene().name);
        run(0.2f);
        Assert.Equal("MissionDemo1", SceneManager.GetActiveScene().name);
    }
}
