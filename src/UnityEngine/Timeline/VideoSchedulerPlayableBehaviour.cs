using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Playables;
using UnityEngine.Video;

namespace UnityEngine.Timeline
{
    /// <summary>
    /// This PlayableBehaviour will play a list of VideoPlayableBehaviours based on the current local time. Videos are triggered based on the clip start time, and will stop based on the clip end time.
    /// </summary>
    public sealed class VideoSchedulerPlayableBehaviour : PlayableBehaviour
    {
        PlayableDirector m_Director;
        IEnumerable<TimelineClip> m_Clips;

        internal PlayableDirector director { get { return m_Director; } set { m_Director = value; } }
        internal IEnumerable<TimelineClip> clips { get { return m_Clips; } set { m_Clips = value; } }

        /// <inheritdoc />
        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            if (m_Clips == null) return;
            
            int i = 0;
            // Input index i relies on the inputs being in the same order as m_Clips.
            foreach (var c in m_Clips)
            {
                var inputPlayable = (ScriptPlayable<VideoPlayableBehaviour>)playable.GetInput(i);
                var behaviour = inputPlayable.GetBehaviour();

                if (behaviour != null)
                {
                    // A negative preload time is treated as zero.
                    double preloadTime = Math.Max(0.0, behaviour.preloadTime);

                    // The video is prepared inside (start - preload, start + duration) and stopped
                    // outside it. With start 10, duration 5 and preload 2, it is prepared for 8 <
                    // t < 15.
                    if (m_Director.time >= c.start + c.duration || m_Director.time <= c.start - preloadTime)
                    {
                        behaviour.StopVideo();
                    }
                    else if (m_Director.time > c.start - preloadTime)
                        behaviour.PrepareVideo();
                }
                i++;
            }
        }
    }
}
