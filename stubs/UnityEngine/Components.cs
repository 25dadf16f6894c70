// Stand-in for the Unity engine, not Unity: the components, values and services that the scripts in
// src/ call. The speaker prints a line where a sound starts, pauses, resumes or stops.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Camera : Behaviour { }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    // A blank clip of `length` seconds, or looping music.
    public class AudioSource : Behaviour
    {
        public float length = 2;
        public bool loop;
        float played;
        bool paused;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            played = 0;
            paused = false;
            isPlaying = true;
            Say("plays");
        }
        public void Pause()
        {
            if (!isPlaying) return;
            isPlaying = false;
            paused = true;
            Say("pauses");
        }
        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            isPlaying = true;
            Say("resumes");
        }
        public void Stop()
        {
            if (isPlaying || paused) Say("stops");
            isPlaying = paused = false;
        }
        internal void Advance()
        {
            if (isPlaying && !loop && (played += Time.deltaTime) >= length) isPlaying = false;
        }
        void Say(string what) => Console.WriteLine($"[sound] {name} {Array.IndexOf(GetComponents<AudioSource>(), this)} {what}");
        public override string ToString() => isPlaying ? "playing" : paused ? "paused" : "stopped";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 down => new(0, -1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 right => new(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    // A rotation. Its Euler angles turn about z, then x, then y, and read back as the engine's do,
    // with x between -90 and 90.
    public struct Quaternion
    {
        float x, y, z, w;
        Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

        internal static Quaternion Euler(Vector3 e) => Product(Product(Axis(0, 1, 0, e.y), Axis(1, 0, 0, e.x)), Axis(0, 0, 1, e.z));
        static Quaternion Axis(float x, float y, float z, float degrees)
        {
            float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
            return new(x * sin, y * sin, z * sin, MathF.Cos(half));
        }
        internal static Quaternion Product(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        internal Vector3 euler => new Vector3(
            MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)),
            MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)),
            MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))) * (180 / MathF.PI);
    }

    /// <summary>
    /// Only these four keys exist here, unlike Unity's KeyCode, which names every key and mouse
    /// button.
    /// </summary>
    public enum KeyCode { Q, E, Mouse0, Mouse1 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 second here, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
