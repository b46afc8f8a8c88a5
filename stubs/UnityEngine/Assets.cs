// Stand-in for Unity's assets and their components (PlayerPrefs, Resources, AudioSource, AudioClip,
// Material, Texture, Sprite, Renderer, SpriteRenderer, Collider). Nothing is drawn or played here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keys live in memory; with a path set they are read from that file, one key a line, and
    /// Save writes them back.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static string path
        {
            get { return file; }
            set
            {
                file = value;
                values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.ContainsKey(key) ? int.Parse(values[key]) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.ContainsKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.ContainsKey(key) ? values[key] : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>
        /// Unity writes prefs to disk by itself when the application quits, but here nothing
        /// persists unless a path was set and Save is called.
        /// </summary>
        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// One AudioClip per .wav file in the Resources folder beside the program.
        /// </summary>
        public static Object[] LoadAll(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder))
                return new Object[0];
            return Directory.GetFiles(folder, "*.wav").OrderBy(f => f).Select(f => (Object)new AudioClip(f)).ToArray();
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string wavFile)
        {
            name = Path.GetFileNameWithoutExtension(wavFile);
            byte[] wav = File.ReadAllBytes(wavFile);
            int byteRate = 1;
            for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
            {
                string chunk = Encoding.ASCII.GetString(wav, at, 4);
                if (chunk == "fmt ")
                    byteRate = BitConverter.ToInt32(wav, at + 16);
                if (chunk == "data")
                    length = BitConverter.ToInt32(wav, at + 4) / (float)byteRate;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float pitch = 1, volume = 1;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop because no clip ever ends here, while in Unity it turns
        /// false when a clip that does not loop finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip oneShot)
        {
            isPlaying = true;
        }
    }

    public class Texture : Object { }

    public class Sprite : Object
    {
        public Texture texture;
    }

    public class Material : Object
    {
        public Color color;
        public Texture mainTexture;
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer { }

    /// <summary>
    /// A box of this size around the object's position.
    /// </summary>
    public class Collider : Component
    {
        /// <summary>
        /// Unity's Collider base class has no size; only BoxCollider has one.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
    }
}
