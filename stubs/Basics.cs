// Stand-in for Unity's vectors, sound, resources, settings, time, random numbers, log and application.
// No art ships and nothing is heard: a loaded clip is a blank placeholder, and playing one prints it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 zero => new Vector3(0, 0, 0);
        /// <summary>
        /// Any index other than 0 or 1 gives z here, so index 3 or -1 reads z; Unity throws an
        /// IndexOutOfRangeException for those.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Console.WriteLine("sound: " + clip?.name + " at volume " + volume);
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }

    public static class Resources
    {
        /// <summary>No art ships: every clip is a blank placeholder named by its path.</summary>
        public static Object Load(string path) => new AudioClip { name = path };
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 second here, so Time.time is just the frame count times
        /// 1/60; in Unity deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime => 1 / 60f;
        public static float time => Player.frames * deltaTime;
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => MathF.Sqrt(f);
    }

    public static class Random
    {
        static System.Random numbers = new System.Random();
        public static void InitState(int seed) => numbers = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => numbers.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;
        public static string persistentDataPath => Path.Combine(Path.GetTempPath(), "ARPlayer", "data");
        /// <summary>
        /// Quit here only clears isPlaying, after which Player.Frame does nothing; Unity ends the
        /// application instead.
        /// </summary>
        public static void Quit() => isPlaying = false;
    }
}
