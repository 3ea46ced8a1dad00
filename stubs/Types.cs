// Stand-in for the Unity engine's value types, components and static services (UnityEngine.dll), which can't run
// outside Unity. No rendering, sound, physics or input device is simulated: each type keeps what the scripts set
// and ToString says what a player would see of it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public Vector3 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y + z * z);
                // Only an exact zero length gives zero here; Unity also returns zero for a length
                // no greater than 1e-5.
                return length == 0 ? zero : this * (1 / length);
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// Unity's identity has w = 1; this Quaternion has no components at all.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Material : Object
    {
        public Color color;

        public override string ToString() => name + " " + color;
    }

    public class Gradient : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;

        /// <summary>
        /// Unity gives each renderer its own copy of the material once a script changes it.
        /// </summary>
        internal override Component Clone()
        {
            Renderer clone = (Renderer)base.Clone();
            clone.material = new Material { name = material.name, color = material.color };
            return clone;
        }

        public override string ToString() => "Renderer " + material;
    }

    public class TrailRenderer : Renderer
    {
        public Gradient colorGradient;

        public override string ToString() => "TrailRenderer " + colorGradient?.name;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public override string ToString() => "Camera field of view " + fieldOfView;
    }

    public class Animation : Behaviour
    {
        public float length = 1;
        internal double left;

        public bool isPlaying => left > 0;

        public void Play()
        {
            left = length;
        }

        public override string ToString() => "Animation " + (isPlaying ? "playing" : "stopped");
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip lastPlayed;

        public void PlayOneShot(AudioClip clip)
        {
            if (enabled)
            {
                lastPlayed = clip;
            }
        }

        public override string ToString() => "AudioSource volume " + volume + (enabled ? ", on" : ", off") + ", last played " + lastPlayed?.name;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        public Vector3 position => transform.position;

        /// <summary>
        /// Moves the object at once; Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>
        /// An impulse on a body of mass 1 adds the force to its velocity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }

        public override string ToString() => "Rigidbody velocity " + velocity + (useGravity ? ", gravity on" : ", gravity off");
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    /// <summary>
    /// Saved settings, kept in memory for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        public static int GetInt(string key) => saved.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static string GetString(string key) => saved.TryGetValue(key, out object value) && value is string s ? s : "";
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime;
    }

    public static class Input
    {
        /// <summary>
        /// The axes held down, set by the start's keys command in place of a keyboard.
        /// </summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis never set gives 0 here, while Unity throws for an axis name its input settings
        /// don't define.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        public static int loadedLevel;
    }
}
