using UnityEngine.Playables;
using UnityEngine.Video;

namespace UnityEngine.Timeline
{
    /// <summary>
    /// Plays one video clip on a VideoPlayer while its Timeline clip is playing. The scheduler
    /// prepares it ahead of the clip by preloadTime and stops it outside the clip.
    /// </summary>
    public class VideoPlayableBehaviour : PlayableBehaviour
    {
        public VideoPlayer videoPlayer;
        public VideoClip videoClip;
        public double preloadTime;

        public void PrepareVideo()
        {
            if (videoPlayer.clip == videoClip && videoPlayer.isPrepared)
                return;
            videoPlayer.clip = videoClip;
            videoPlayer.Prepare();
        }

        /// <summary>
        /// Clips share the player, so only this clip's own video is stopped.
        /// </summary>
        public void StopVideo()
        {
            if (videoPlayer.clip == videoClip)
                videoPlayer.Stop();
        }

        public override void OnBehaviourPlay(Playable playable, FrameData info)
        {
            PrepareVideo();
            videoPlayer.Play();
        }
    }
}
