using System;
using UnityEngine.Assertions;
using UnityEngine.Playables;
using UnityEngine.Video;

namespace UnityEngine.Timeline
{
    /// <summary>
    /// A track that contains VideoPlayableAssets that are played by a VideoPlayer. Video playback times are determined based on the Timeline start and end times.
    /// </summary>
    [Serializable]
    [TrackColor(0.008f, 0.698f, 0.655f)]
    [TrackClipType(typeof(VideoScriptPlayableAsset))]
    public class VideoScriptPlayableTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            var director = go.GetComponent<PlayableDirector>();
            // Creates one scheduler input per clip, in clip order.
            var scheduler = ScriptPlayable<VideoSchedulerPlayableBehaviour>.Create(graph, inputCount);

            var schedulerBehaviour = scheduler.GetBehaviour();
            if (schedulerBehaviour != null)
            {
                // The director comes from the bound GameObject. The scheduler reads its time to
                // schedule clips.
                schedulerBehaviour.director = director;
                // The clip list's order must match the input order used in ProcessFrame.
                schedulerBehaviour.clips = GetClips();
            }

            return scheduler;
        }
    }
}
