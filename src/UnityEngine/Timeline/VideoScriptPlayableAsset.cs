using UnityEngine.Playables;
using UnityEngine.Video;

namespace UnityEngine.Timeline
{
    /// <summary>
    /// A clip of a VideoScriptPlayableTrack: the video to play and how long before the clip starts
    /// it is prepared.
    /// </summary>
    public class VideoScriptPlayableAsset : PlayableAsset
    {
        public VideoClip videoClip;
        public double preloadTime = 0.3;

        /// <summary>
        /// The video plays on the VideoPlayer of the object that plays the timeline.
        /// </summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            var playable = ScriptPlayable<VideoPlayableBehaviour>.Create(graph);
            var behaviour = playable.GetBehaviour();
            behaviour.videoPlayer = go.GetComponent<VideoPlayer>();
            behaviour.videoClip = videoClip;
            behaviour.preloadTime = preloadTime;
            return playable;
        }
    }
}
