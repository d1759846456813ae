// Stand-in for the Unity engine, which cannot be had here: plain data components and settings that
// record what the game sets (sound, animation and sprites are not played or drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        List<string> bools = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
        public bool GetBool(string name) => bools.Contains(name);

        public void SetBool(string name, bool value)
        {
            bools.Remove(name);
            if (value)
            {
                bools.Add(name);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool playOnAwake = true;

        /// <summary>
        /// Play, Stop and PlayOneShot do nothing in this stub, so no sound is heard, unlike Unity.
        /// </summary>
        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>A blank sprite: only its name.</summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Vector2 size = new Vector2(1, 1);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs hold only ints and live in memory for this process, unlike Unity, which saves them
        /// to disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>The value stays clamped to minValue and maxValue.</summary>
    public class Slider : MonoBehaviour
    {
        float min, max = 1, current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = value < min ? min : value > max ? max : value; }
    }
}
