// Stand-in for Unity's UI, EventSystems, SceneManagement, Assertions and Advertisements modules.
// The ad service is not rebuilt: its namespace holds one empty type so that the using compiles.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }

    public class Image : MonoBehaviour
    {
        float amount;

        public float fillAmount { get { return amount; } set { amount = Math.Min(1, Math.Max(0, value)); } }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData data);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData data);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Additive }

    public static class SceneManager
    {
        /// <summary>
        /// Scene builders by name, as the start registers them.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            scenes[sceneName]();
        }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert { }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}
