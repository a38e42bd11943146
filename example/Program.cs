// The start: dotnet run --project example [-- SCENE] [--handheld]. It does what Unity's player
// would: loads the scene and hands on the player's presses, pedals, keys, tilt and clicks, read as
// one typed command a line, and shows the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Host.handheld = args.Contains("--handheld");
Host.prefsFile = "PlayerPrefs.txt";
Scenes.Register();
// The scene is the first argument that is not --handheld, wherever that flag stands, or else
// MainMenu; "-- --handheld Level3" loads Level3.
Player.Load(args.FirstOrDefault(a => a != "--handheld") ?? "MainMenu");
string line;
// The loop ends when the game sets Host.quit, when input runs out, or on a line that reads quit
// once trimmed; an empty answer prints nothing.
while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string answer = Player.Do(line);
    if (answer != "")
        Console.WriteLine(answer);
}
PlayerPrefs.Save();

public static class Player
{
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frame();
    }

    // One frame; where it loads a scene, one more, so that what is shown has started.
    static void Frame()
    {
        // Host.loads counts finished scene loads, so a change means this frame built a new scene,
        // whose objects get Awake and Start only in a later frame.
        int loads = Host.loads;
        Host.Frame();
        if (Host.loads != loads)
            Host.Frame();
    }

    // Does one command and answers what the player sees, or why it can't be done.
    public static string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The words after the command, rejoined with single spaces, make the name, so a name with
        // a space such as Main Camera survives the split; each word is also read as a number, or
        // NaN if it is not one.
        string name = string.Join(" ", words.Skip(1));
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        // "click 0.5 0.25" gives [0.5, 0.25] and passes; "tilt a 1" holds a NaN and fails, and so
        // does a bare "wait" with no words at all.
        bool numbersOk = numbers.Length > 0 && !numbers.Any(float.IsNaN);
        switch (words.FirstOrDefault())
        {
            case null:
                return "";
            case "press":
                return Press(name);
            case "hold":
            case "release":
                return Pedal(name, words[0] == "hold");
            case "key":
            case "keyup":
                // TryParse also takes a number such as 999, which IsDefined then turns away unless
                // KeyCode has that value.
                if (!Enum.TryParse(name, out KeyCode key) || !Enum.IsDefined(key))
                    return "no key " + name + ": UpArrow, DownArrow, LeftArrow, RightArrow or Space";
                Host.Key(key, words[0] == "key");
                return "";
            case "tilt":
            case "click":
                if (!numbersOk || numbers.Length != 2)
                    return words[0] + " needs two numbers, X and Y";
                if (words[0] == "tilt")
                    Host.Tilt(numbers[0], numbers[1]);
                else
                {
                    Host.Click(numbers[0], numbers[1]);
                    // Only a click is followed by a frame, so it is acted on before the answer
                    // comes back; keys and tilt run no frame of their own.
                    Frame();
                }
                return "";
            case "wait":
                if (!numbersOk || numbers.Length != 1 || numbers[0] < 0)
                    return "wait needs the seconds to wait";
                Host.Run(numbers[0]);
                return "";
            case "screen":
                return Screen();
            default:
                return "unknown command " + words[0] + ": press, hold, release, key, keyup, tilt, click, wait, screen or quit";
        }
    }

    static string Press(string name)
    {
        var texts = Host.Components<Text>();
        // Presses the first button, in creation order among active objects, that is enabled and
        // interactable and either has this name or carries or directly parents a Text reading it;
        // one frame follows.
        foreach (Button button in Host.Components<Button>())
            if (button.enabled && button.interactable && (button.gameObject.name == name
                || texts.Any(t => t.text == name && (t.transform == button.transform || t.transform.parent == button.transform))))
            {
                button.onClick.Invoke();
                Frame();
                return "";
            }
        return "nothing shown called " + name + " can be pressed";
    }

    static string Pedal(string name, bool down)
    {
        // A pedal needs a level's ButtonManager and an active object of that name; hold calls the
        // pedal's down handler, release its up handler, and no frame runs.
        var buttons = GameObject.Find("ButtonManager")?.GetComponent<ButtonManager>();
        if (buttons == null || GameObject.Find(name) == null || !(name == "Thrust" || name == "Brake" || name == "Boost"))
            return "no pedal called " + name + " is shown: Thrust, Brake or Boost in a level";
        if (name == "Thrust")
            (down ? (Action)buttons.thrustMove : buttons.pointerUpMoving)();
        else if (name == "Brake")
            (down ? (Action)buttons.brakeMove : buttons.pointerUpBrakeMove)();
        else
            (down ? (Action)buttons.BoostButtonOn : buttons.BoostButtonOff)();
        return "";
    }

    static string Screen()
    {
        var screen = new StringBuilder(SceneManager.GetActiveScene().name + (Time.timeScale == 0 ? " paused" : ""));
        var playing = new StringBuilder();
        // Disabled behaviours are left out, and each kind gets its own mark: "name: text",
        // "[name]" with locked when it is not interactable, "<name>" for an image, "= value" to
        // two decimals, "~ last trigger"; playing sounds gather on one line after the rest.
        foreach (Behaviour shown in Host.Components<Behaviour>())
        {
            string name = shown.gameObject.name;
            if (!shown.enabled)
                continue;
            if (shown is Text text)
                screen.Append("\n" + name + ": " + text.text);
            else if (shown is Button button)
                screen.Append("\n[" + name + "]" + (button.interactable ? "" : " locked"));
            else if (shown is Image)
                screen.Append("\n<" + name + ">");
            else if (shown is Slider slider)
                screen.Append("\n" + name + " = " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            else if (shown is Animator animator)
                screen.Append("\n" + name + " ~ " + animator.lastTrigger);
            else if (shown is AudioSource sound && sound.isPlaying)
                playing.Append(" " + name);
        }
        screen.Append("\nplaying:" + playing);
        foreach (Component moving in Host.Components<Component>())
            if (moving is Rigidbody || moving is Camera)
                screen.Append("\n" + moving.gameObject.name + " at " + moving.transform.position);
        if (GameObject.Find("Needle") != null)
        {
            Quaternion needle = GameObject.Find("Needle").transform.rotation;
            // Twice atan2(z, w) is the turn about z when the needle turns about z alone: Euler(0,
            // 0, 90) has z and w both about 0.707, atan2 gives 45 degrees, and the line shows 90.
            screen.Append("\nNeedle angle " + Math.Round(2 * Math.Atan2(needle.z, needle.w) * 180 / Math.PI));
        }
        return screen.ToString();
    }
}
