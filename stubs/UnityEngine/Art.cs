// Stand-in for the Unity engine: art, sound and canvases are blank placeholders that keep the
// values the game sets, so the player can print them.
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { objectName = name; }
    }

    public class Material
    {
        public Color color = Color.white;

        public void SetColor(string name, Color value)
        {
            if (name == "_Color") color = value;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Canvas : Behaviour { }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            objectName = name;
            this.length = length;
        }
    }

    /// <summary>Play prints the clip's name, so a player can follow spoken cues.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioMixerGroup outputAudioMixerGroup;

        public void Play() => Console.WriteLine("Sound: " + clip.name);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
    }
}
