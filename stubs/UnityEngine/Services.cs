// Stand-in for Unity's services (time, input, device, camera, sound, animation, saved preferences):
// Unity is a whole engine that can't be had here, so this holds only what src/ and example/ call.
// Nothing is drawn and no sound is heard: a camera only casts rays, a sound only knows it plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Only five keys exist here, numbered from 0; Unity's KeyCode names many more and gives these
    /// keys other numbers.
    /// </summary>
    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        Space
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), wentDown = new HashSet<KeyCode>(), wentUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool clicked, mouseDown;

        public static Vector3 acceleration { get; internal set; }
        public static Vector3 mousePosition { get; private set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only the left button (0) is ever down here; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        internal static void Key(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key))
                wentDown.Add(key);
            else if (!isDown && held.Remove(key))
                wentUp.Add(key);
        }

        internal static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            clicked = true;
        }

        // What went down or up since the last frame holds for this frame.
        internal static void NextFrame()
        {
            down = wentDown;
            up = wentUp;
            wentDown = new HashSet<KeyCode>();
            wentUp = new HashSet<KeyCode>();
            mouseDown = clicked;
            clicked = false;
        }

        internal static void Reset()
        {
            held.Clear();
            wentDown.Clear();
            wentUp.Clear();
            NextFrame();
            acceleration = new Vector3();
            mousePosition = new Vector3();
            gyro = new Gyroscope();
        }
    }

    // No device turns here, so the attitude stays as it is.
    public class Gyroscope
    {
        public Quaternion attitude = Quaternion.identity;
        public bool enabled;
    }

    public enum DeviceType
    {
        Handheld,
        Desktop
    }

    public static class SystemInfo
    {
        public static DeviceType deviceType => Host.handheld ? DeviceType.Handheld : DeviceType.Desktop;
        public static bool supportsGyroscope => Host.handheld;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        /// <summary>
        /// The size is fixed at 1920 by 1080, while Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Host.Components<Camera>().Find(c => c.enabled && c.tag == "MainCamera");

        // A pinhole ray from the camera's pose through that screen point.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float half = Screen.height / 2f, scale = (float)Math.Tan(fieldOfView * Math.PI / 360) / half;
            var direction = new Vector3((pos.x - Screen.width / 2f) * scale, (pos.y - half) * scale, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        internal string lastTrigger;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    // A key keeps its type; the other getter answers 0.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object value) && value is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            if (Host.prefsFile != null)
                File.WriteAllLines(Host.prefsFile, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        internal static void Load()
        {
            values.Clear();
            if (Host.prefsFile == null || !File.Exists(Host.prefsFile))
                return;
            foreach (string[] line in File.ReadAllLines(Host.prefsFile).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                values[line[0]] = line[1] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture) : (object)float.Parse(line[2], CultureInfo.InvariantCulture);
        }
    }
}
