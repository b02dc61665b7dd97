// Stand-in for the Unity engine (UnityEngine): sprites, sprite renderers, audio sources, particle systems, GUI
// labels and styles, as state only: nothing is drawn and no sound is played.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named blank placeholder for a sprite asset.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public Vector2 size = Vector2.one;
    }

    /// <summary>Play marks the source as playing; a sound that is not looped stops at the end of its frame.</summary>
    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playing.Add(this);
        }

        public void Stop() => isPlaying = false;

        internal static void EndFrame()
        {
            foreach (AudioSource s in playing) s.isPlaying &= s.loop;
            playing.RemoveAll(s => !s.isPlaying);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Immediate-mode GUI: nothing is drawn.</summary>
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public class RectOffset
    {
        public int top;
    }
}
