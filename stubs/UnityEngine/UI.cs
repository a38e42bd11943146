// Stand-in for Unity's UI, scene manager and ad service: Unity is a whole engine that can't be had
// here and its ads need its online service, so this holds only what src/ and example/ call.
// Nothing is drawn; the example prints what the UI holds.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Canvas : Behaviour
    {
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent
        {
            Action calls;

            public void AddListener(Action call)
            {
                calls += call;
            }

            public void Invoke()
            {
                calls?.Invoke();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Due at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            if (Host.HasScene(sceneName))
                Host.pendingScene = sceneName;
            else
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded: no scene has that name");
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.sceneName };
        }
    }
}

namespace UnityEngine.Advertisements
{
    // The ad service's stand-in: an ad is always ready, and showing one only says so.
    public static class Advertisement
    {
        public static bool IsReady() => true;

        public static void Show()
        {
            Console.WriteLine("advertisement shown");
        }
    }
}
