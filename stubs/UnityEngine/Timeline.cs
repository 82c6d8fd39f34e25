// Stand-in for the Unity engine's Video, Playables and Timeline packages: the members the scripts
// call, and the director that plays a timeline of tracks as the host does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Timeline;

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        VideoClip videoclip;
        public long frame;
        public bool isLooping;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }

        // A new clip has to be prepared again.
        public VideoClip clip
        {
            get => videoclip;
            set { if (value != videoclip) Stop(); videoclip = value; }
        }

        /// <summary>
        /// Preparing is immediate here; in Unity it is asynchronous and isPrepared turns true
        /// later.
        /// </summary>
        public void Prepare() { isPrepared = clip != null; }
        public void Play() { Prepare(); isPlaying = isPrepared; }
        public void Stop() { isPlaying = isPrepared = false; frame = 0; }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableGraph { }

    public struct FrameData { }

    public class PlayableBehaviour
    {
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }

    internal class PlayableNode
    {
        internal PlayableBehaviour behaviour;
        internal Playable[] inputs;
        internal bool playing;
    }

    public struct Playable
    {
        internal PlayableNode node;
        public Playable GetInput(int inputIndex) => node.inputs[inputIndex];
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        internal PlayableNode node;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) =>
            new ScriptPlayable<T> { node = new PlayableNode { behaviour = new T(), inputs = new Playable[inputCount] } };

        public T GetBehaviour() => (T)node.behaviour;

        public static implicit operator Playable(ScriptPlayable<T> p) => new Playable { node = p.node };
        public static explicit operator ScriptPlayable<T>(Playable p) => new ScriptPlayable<T> { node = p.node };
    }

    public abstract class PlayableAsset : Object
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    // Plays its timeline from Start: each frame the time advances, a clip's behaviour is played as
    // the time enters its clip, and each track mixer processes the frame.
    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;
        public double time;
        public event Action<PlayableDirector> stopped;
        List<(TrackAsset track, Playable mixer)> tracks;

        /// <summary>
        /// This always plays at Start; Unity does so only when playOnAwake is set.
        /// </summary>
        void Start() { Play(); }

        public void Play()
        {
            PlayableGraph graph = new PlayableGraph();
            tracks = new List<(TrackAsset, Playable)>();
            foreach (TrackAsset track in ((TimelineAsset)playableAsset).tracks)
            {
                TimelineClip[] clips = track.GetClips().ToArray();
                Playable mixer = track.CreateTrackMixer(graph, gameObject, clips.Length);
                for (int i = 0; i < clips.Length; i++)
                    mixer.node.inputs[i] = clips[i].asset.CreatePlayable(graph, gameObject);
                tracks.Add((track, mixer));
            }
        }

        public void Stop()
        {
            if (tracks == null) return;
            tracks = null;
            stopped?.Invoke(this);
        }

        void Update()
        {
            if (tracks == null) return;
            time += Time.deltaTime;
            foreach (var (track, mixer) in tracks)
            {
                TimelineClip[] clips = track.GetClips().ToArray();
                for (int i = 0; i < clips.Length; i++)
                {
                    Playable clip = mixer.node.inputs[i];
                    bool inside = time >= clips[i].start && time < clips[i].start + clips[i].duration;
                    if (inside && !clip.node.playing)
                    {
                        clip.node.playing = true;
                        clip.node.behaviour.OnBehaviourPlay(clip, new FrameData());
                    }
                    else if (!inside) clip.node.playing = false;
                }
                // playerData is always null here; Unity passes the object bound to the track.
                mixer.node.behaviour.ProcessFrame(mixer, new FrameData(), null);
            }
            if (time >= ((TimelineAsset)playableAsset).tracks.SelectMany(t => t.GetClips()).Max(c => c.start + c.duration)) Stop();
        }
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineClip
    {
        public double start;
        public double duration;
        public Playables.PlayableAsset asset;
    }

    public abstract class TrackAsset : Object
    {
        public readonly List<TimelineClip> clips = new List<TimelineClip>();
        public IEnumerable<TimelineClip> GetClips() => clips;
        public abstract Playables.Playable CreateTrackMixer(Playables.PlayableGraph graph, GameObject go, int inputCount);
    }

    // The timeline a director plays: its tracks.
    public class TimelineAsset : Playables.PlayableAsset
    {
        public readonly List<TrackAsset> tracks = new List<TrackAsset>();
        public override Playables.Playable CreatePlayable(Playables.PlayableGraph graph, GameObject owner) => default;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass) { }
    }
}
