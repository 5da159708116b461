// Stand-in for Unity's assets and rendering parts: Resources (WAV clips beside the program),
// AudioClip, AudioSource, Material, Texture, renderers, Light, Camera, RenderSettings and Cursor.
// Nothing is drawn or heard: sources remember what they played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        public static T Load<T>(string path) where T : Object
        {
            // Any type other than AudioClip gives null here, whereas Unity loads any asset type
            // from Resources.
            if (typeof(T) != typeof(AudioClip)) return null;
            if (!clips.TryGetValue(path, out var clip))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
                clips[path] = clip = File.Exists(file) ? AudioClip.FromWav(Path.GetFileName(path), File.ReadAllBytes(file)) : null;
            }
            return clip as T;
        }

        public static void UnloadUnusedAssets() { }
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };

        // Reads the format and data chunks of a PCM WAV file for the clip's length.
        internal static AudioClip FromWav(string name, byte[] wav)
        {
            int channels = BitConverter.ToInt16(wav, 22), frequency = BitConverter.ToInt32(wav, 24), bits = BitConverter.ToInt16(wav, 34);
            int at = 12;
            while (at + 8 <= wav.Length && System.Text.Encoding.ASCII.GetString(wav, at, 4) != "data") at += 8 + BitConverter.ToInt32(wav, at + 4);
            int bytes = at + 8 <= wav.Length ? BitConverter.ToInt32(wav, at + 4) : 0;
            return Create(name, bytes / (channels * bits / 8), channels, frequency, false);
        }
    }

    public class AudioSource : Behaviour
    {
        double playStarted;
        bool playing;

        public AudioClip clip;
        public float volume = 1;

        /// <summary>Every clip this source played, in order (not a Unity member: nothing is heard).</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying => playing && clip != null && Time.now < playStarted + clip.length;

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            playStarted = Time.now;
            played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            played.Add(clip);
        }

        public void Stop() => playing = false;
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material shared;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Getter and setter share one field and no copy is made, whereas Unity's material gives
        /// this renderer its own instance of the shared material on first access.
        /// </summary>
        public Material material { get => shared ??= new Material(); set => shared = value; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;

        public static Camera current { get; internal set; }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
