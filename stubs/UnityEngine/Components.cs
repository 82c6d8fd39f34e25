// Stand-in for the Unity engine: cameras, rendering, audio, particles, scenes and the UI,
// with only the members that the scripts call. Art is not drawn and sound is not heard.
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float aspect = 16f / 9f;

        // The active camera tagged MainCamera.
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Perspective projection: (0,0) is the bottom left of the view, (1,1) the top right, z the depth.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * local.z;
            return new Vector3(0.5f + local.x / (h * aspect) / 2, 0.5f + local.y / h / 2, local.z);
        }
    }

    public class Canvas : Behaviour { }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public Bounds bounds => GetComponent<MeshFilter>().mesh.bounds.world(transform);
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double playstart = double.NegativeInfinity;

        // Sound runs in real time, whatever the time scale.
        public bool isPlaying => clip != null && Time.unscaled < playstart + clip.length;

        public void Play() { playstart = Time.unscaled; }
        public void Stop() { playstart = double.NegativeInfinity; }

        // A temporary source that plays the clip where it is and is removed when it has finished.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject oneshot = new GameObject("One shot audio");
            oneshot.transform.position = position;
            AudioSource source = oneshot.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(oneshot, clip.length);
        }
    }

    public class ParticleSystem : Component
    {
        MinMaxCurve lifetime;

        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxCurve startLifetime { get => system.lifetime; set => system.lifetime = value; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active;

        // Scenes are not written: loading makes the named one active and restarts the level time.
        public static void LoadScene(string sceneName)
        {
            active = new Scene { name = sceneName };
            Time.levelload = Time.now;
        }

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class RawImage : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        public void SetText(string value) { text = value; }
    }
}

namespace UnityEngine.Assertions
{
    // src/UnityEngine/Timeline names this namespace but calls nothing in it.
    public static class Assert { }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public class InputAction
    {
        // What an action hands its callbacks; the host makes one per phase with the control's value.
        public struct CallbackContext
        {
            readonly object value;
            public InputActionPhase phase { get; }
            public CallbackContext(InputActionPhase phase, object value = null) { this.phase = phase; this.value = value; }
            public bool canceled => phase == InputActionPhase.Canceled;
            public T ReadValue<T>() where T : struct => value is T v ? v : default;
            public override string ToString() => $"{phase} {value}";
        }
    }
}
