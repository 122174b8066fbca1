// Stand-in for the Unity engine's built-in components (audio, camera, animation, physics) and assets, with plain state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Sprite : Object { }

    // Each clip played prints a line.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("play " + (clip ? clip.name : "nothing") + " on " + name);
        }

        public void Pause() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("play " + clip.name + " once on " + name); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Debug.Log("play " + clip.name + " at " + position); }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
        // A plain mapping: the viewport's centre lies on the camera's forward axis, z units ahead.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            // Viewport offsets map to world units unscaled, so x = 1 lies 0.5 units right of the
            // axis at any z; Unity's span grows with distance and field of view.
            return transform.position + transform.rotation * new Vector3(position.x - 0.5f, position.y - 0.5f, position.z);
        }
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] { get { return clips.TryGetValue(name, out var state) ? state : null; } }

        public void AddClip(string name, float length) { clips[name] = new AnimationState { length = length }; }

        public bool Play(string animation) { return clips.ContainsKey(animation); }
    }

    public class Animator : Behaviour { }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    // Gravity moves the body each frame unless it is frozen or has no gravity.
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        internal void fall(float seconds)
        {
            // A body without gravity, or frozen, stops dead even with a velocity set; Unity moves
            // a non-gravity body by its velocity.
            if (!useGravity || constraints == RigidbodyConstraints.FreezeAll)
            {
                velocity = Vector3.zero;
                return;
            }
            velocity = velocity + new Vector3(0, -9.81f, 0) * seconds;
            transform.position = transform.position + velocity * seconds;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint[] contacts { get; }

        public Collision(Collider other, Vector3 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    // The renderer's batching: nothing to do here.
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
