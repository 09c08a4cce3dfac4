// Stand-in for the Unity engine's stored data, assets, sound and looks (UnityEngine): PlayerPrefs in a file,
// Resources, AudioSource, sprites, particles, camera, gizmos and screenshots. No sound is played and nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Kept in the file that PLAYERPREFS_FILE names (playerprefs.json in the working folder by default).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints;
        static string file;

        static PlayerPrefs()
        {
            UseFile(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json");
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
        }

        /// <summary>Reads the store from a file, as at a launch.</summary>
        public static void UseFile(string path)
        {
            file = path;
            ints = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(path)) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(ints)); }
    }

    /// <summary>A prefab the host registered under the path, else a file under Resources/ beside the build, else null.</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            if (Host.prefabs.TryGetValue(path, out GameObject prefab)) return prefab as T;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            byte[] data = File.ReadAllBytes(file);
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".wav": return new AudioClip { name = name, length = (data.Length - 44) / (float)BitConverter.ToInt32(data, 28) } as T;
                case ".png": return new Sprite(name, ReadBigEndian(data, 16), ReadBigEndian(data, 20)) as T;
                case ".json": return JsonSerializer.Deserialize(data, typeof(T), new JsonSerializerOptions { IncludeFields = true }) as T;
                default: return null;
            }
        }

        static int ReadBigEndian(byte[] data, int at) { return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1, pitch = 1;
        float startedAt = -1;

        public void Play() { startedAt = Time.realtimeSinceStartup; }

        /// <summary>While the clip's length runs; for ever when looping.</summary>
        public bool isPlaying { get { return clip != null && startedAt >= 0 && (loop || Time.realtimeSinceStartup - startedAt < clip.length); } }
    }

    public class Sprite : Object
    {
        public readonly Rect rect;
        public Sprite(string name, float width, float height) { this.name = name; rect = new Rect(width, height); }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    /// <summary>No scene view: each shape is printed.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { Console.WriteLine("Gizmos sphere at " + center + " radius " + radius + " " + color); }
    }

    /// <summary>No renderer: writes a blank 1x1 placeholder image.</summary>
    public static class ScreenCapture
    {
        static readonly byte[] blank = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
        public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, blank); }
    }
}
