// Stand-in for the Unity engine: audio, animator, renderer and material only record what they are
// told; nothing sounds or renders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true here until Stop, while in Unity it turns false when the clip
            // ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        // Nothing animates here, so a trigger has no lasting state.
        public void SetTrigger(string name)
        {
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;

        public void SetTextureOffset(string name, Vector2 value)
        {
            if (name == "_MainTex")
            {
                mainTextureOffset = value;
            }
        }
    }

    public class Renderer : Component
    {
        private Material current;

        public bool enabled = true;

        public Material material
        {
            // A blank Material is made here, while Unity's renderer.material gives a copy of the
            // renderer's shared material.
            get => current ??= new Material();
            set => current = value;
        }
    }
}

namespace UnityEngine.Audio
{
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Host.sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public GameObject currentSelectedGameObject { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color selectedColor;
        public Color disabledColor;
        public float colorMultiplier;
    }

    public class Button : Behaviour
    {
        public ColorBlock colors;
        public bool interactable = true;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
