// Stand-in for UnityEngine's physics, display, sound and animation components (Rigidbody2D,
// Collider2D, BoxCollider2D, Collision2D, SpriteRenderer, Sprite, Camera, AudioSource, AudioClip,
// Animator). They hold what the scripts set; the plain physics step that uses them is in Engine.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public float angularVelocity { get; set; }
        public bool freezeRotation { get; set; }
        public Vector2 position => transform.position;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Vector2 offset { get; set; }

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position + (Vector3)offset, b = other.transform.position + (Vector3)other.offset;
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(size.x * transform.localScale.x) + Math.Abs(other.size.x * other.transform.localScale.x)
                && Math.Abs(a.y - b.y) * 2 < Math.Abs(size.y * transform.localScale.y) + Math.Abs(other.size.y * other.transform.localScale.y);
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
        public GameObject gameObject => (collider.attachedRigidbody?.gameObject) ?? collider.gameObject;
    }

    /// <summary>A blank placeholder with a name: there is no art here.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A blank placeholder with a name: there is no sound here.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayedClip { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) => lastPlayedClip = clip;
    }

    public struct AnimatorStateInfo
    {
        /// <summary>There are no clips, so every state lasts 0 seconds.</summary>
        public float length => 0;
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }
        public string lastBool { get; private set; }
        public string state { get; private set; }
        public void SetTrigger(string name) => lastTrigger = name;
        public void SetBool(string name, bool value) => lastBool = name + "=" + value;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }
}
