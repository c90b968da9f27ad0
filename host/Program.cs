/*
 * Runs the game without the engine's own loop: StartGame loads the AppStart scene and hooks
 * MainScene so its camera rig, audio and AI points exist when it loads, and Main then reads one
 * command per line until "quit" or end of input. Execute sends each command to Wait, Click, Type,
 * the joystick or Screen. Wait is the only place time passes: it calls EngineLoop.Step once per
 * 0.05-second frame. Find and Screen both search the shown BaseUIForm objects, so the paths Screen
 * prints are the paths that click and type accept.
 */
using System;
using System.Globalization;
using System.Text;
using EZCameraShake;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It builds the AppStart scene, adds what MainScene holds for the
/// code when that scene loads, runs frames at a fixed step and reads typed commands, one a line.
/// </summary>
public static class Program
{
    /// <summary>Seconds of one frame.</summary>
    public const float FrameSeconds = 0.05f;

    private const string Help =
        "commands: wait <seconds> | click <Form/path/to/button> | type <Form/path/to/input> <text> | " +
        "hold <x> <y> | release | key <letter> | show | help | quit";

    public static void Main()
    {
        StartGame();
        // One frame lets the objects built by StartGame start up before the first screen is
        // printed.
        Wait(FrameSeconds);
        Console.WriteLine(Help);
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Execute(line.Trim());
        }
    }

    /// <summary>Builds the AppStart scene: the object carrying the scene state machine.</summary>
    public static GameSceneMachine StartGame()
    {
        // The handler is subscribed before LoadScene so it is already listening when MainScene
        // loads. It stays subscribed, so each later load of MainScene builds a fresh set of
        // objects.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "MainScene")
            {
                BuildMainScene();
            }
        };
        SceneManager.LoadScene("AppStart");
        return new GameObject("GameSceneMachine").AddComponent<GameSceneMachine>();
    }

    /// <summary>The objects MainScene holds for the code: camera rig, audio, birth point and AI points.</summary>
    private static void BuildMainScene()
    {
        GameObject rig = new GameObject("CameraRig");
        rig.AddComponent<CameraCtrl>();
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.SetParent(rig.transform, false);
        // The camera sits 28 units up and 16 back from the rig and is tilted 60 degrees down.
        // Moving the rig moves this view with it.
        camera.transform.localPosition = new Vector3(0, 28, -16);
        camera.transform.localRotation = Quaternion.Euler(60, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<CameraShaker>();

        new GameObject("Audio") { tag = "Audio" }.AddComponent<AudioSource>();
        new GameObject("BirthPoint") { tag = "BirthPoint" };

        GameObject aiPoint = new GameObject("AiPoint") { tag = "AiPoint" };
        for (int i = 0; i < 10; i++)
        {
            // The ten points are 36 degrees (π/5) apart on a circle of radius 14: i=0 gives
            // (14,0,0) and i=5 gives (-14,0,0).
            double angle = i * Math.PI / 5;
            AddChild(aiPoint, new Vector3((float)Math.Cos(angle) * 14, 0, (float)Math.Sin(angle) * 14));
        }
        aiPoint.AddComponent<PointPath>().SetGeneratorChildName();

        GameObject waypoints = new GameObject("AiHeadSheepPoints");
        foreach (Vector3 p in new[] { new Vector3(-20, 0, 15), new Vector3(20, 0, 15), new Vector3(0, 0, -25), new Vector3(-25, 0, -10), new Vector3(25, 0, -10), new Vector3(0, 0, 28) })
        {
            AddChild(waypoints, p);
        }
    }

    private static void AddChild(GameObject parent, Vector3 position)
    {
        GameObject child = new GameObject("Point");
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = position;
    }

    /// <summary>Advances the game by that many seconds, a frame at a time.</summary>
    public static void Wait(float seconds)
    {
        // The 1E-4 margin stops float drift from adding an extra frame. Wait(0.1) runs 2 frames,
        // Wait(0.12) rounds up to 3, and zero or negative runs none.
        for (float t = 0; t < seconds - 1E-4f; t += FrameSeconds)
        {
            EngineLoop.Step(FrameSeconds);
        }
    }

    /// <summary>Runs one typed command and prints what it answers.</summary>
    public static void Execute(string line)
    {
        // Runs of spaces count as one separator. A missing argument throws
        // IndexOutOfRangeException, which the catch prints after "? " instead of ending the loop.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length > 0 ? words[0] : "")
            {
                case "wait":
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "type":
                    // Words from the third onward are joined with single spaces, so repeated
                    // spaces in the text collapse. With no text the field is cleared.
                    Type(words[1], string.Join(" ", words, 2, words.Length - 2));
                    break;
                case "hold":
                    Joystick().Hold(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                    break;
                case "release":
                    Joystick().LetGo();
                    break;
                case "key":
                    // The letter is upper-cased to match the KeyCode names, so "a" becomes
                    // KeyCode.A. The frame that follows lets the game see the press.
                    Input.PressKey(Enum.Parse<KeyCode>(words[1].ToUpperInvariant()));
                    Wait(FrameSeconds);
                    break;
                case "show":
                    Console.Write(Screen());
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine(Help);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("? " + e.Message);
        }
    }

    private static ETCJoystick Joystick() =>
        ETCInput.GetControlJoystick("PlayerJoyStick") ?? throw new InvalidOperationException("no joystick: no round is being played");

    /// <summary>Clicks the button at that path ("Form/child/button") in the shown forms, then runs a frame.</summary>
    public static void Click(string path)
    {
        // The button must be shown and interactable. onClick is invoked directly, then one frame
        // runs so the handlers' effects show up in the next "show".
        Button button = Find(path).GetComponent<Button>() ?? throw new ArgumentException("not a button: " + path);
        if (!button.interactable)
        {
            throw new InvalidOperationException("the button cannot be pressed: " + path);
        }
        button.onClick.Invoke();
        Wait(FrameSeconds);
    }

    /// <summary>Types text into the input field at that path.</summary>
    public static void Type(string path, string text)
    {
        InputField field = Find(path).GetComponent<InputField>() ?? throw new ArgumentException("not an input field: " + path);
        // Unlike Click, no frame is advanced; the text is only set.
        field.text = text;
    }

    private static GameObject Find(string path)
    {
        // For "Login/Panel/Ok" the form is "Login" and "Panel/Ok" is looked up under it. A path
        // with no slash names the form itself.
        int slash = path.IndexOf('/');
        string form = slash < 0 ? path : path.Substring(0, slash);
        foreach (BaseUIForm shown in UnityEngine.Object.FindObjectsOfType<BaseUIForm>())
        {
            if (shown.name == form)
            {
                Transform target = slash < 0 ? shown.transform : shown.transform.Find(path.Substring(slash + 1));
                // If several forms share the name, a form whose target is missing or inactive is
                // skipped and the search goes on to the next.
                if (target != null && target.gameObject.activeInHierarchy)
                {
                    return target.gameObject;
                }
            }
        }
        throw new ArgumentException("nothing shown at " + path);
    }

    /// <summary>The shown forms with their active texts, partly filled images and buttons, and the last toast.</summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        GameObject canvas = GameObject.FindGameObjectWithTag("_TagCanvas");
        // Layers are listed in the order Normal, Fixed, PopUp. Without a tagged canvas, only the
        // toast line is printed.
        foreach (string layer in canvas != null ? new[] { "Normal", "Fixed", "PopUp" } : new string[0])
        {
            foreach (Transform form in canvas.transform.Find(layer))
            {
                if (form.gameObject.activeInHierarchy && form.GetComponent<BaseUIForm>() != null)
                {
                    screen.AppendLine("== " + form.name);
                    Describe(form, form.name, screen);
                }
            }
        }
        screen.AppendLine("toast: " + LyGames.lastToast);
        return screen.ToString();
    }

    private static void Describe(Transform node, string path, StringBuilder screen)
    {
        foreach (Transform child in node)
        {
            // Skipping an inactive child also skips its whole subtree, because the recursion below
            // is not reached.
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            string childPath = path + "/" + child.name;
            Text text = child.GetComponent<Text>();
            Image image = child.GetComponent<Image>();
            Button button = child.GetComponent<Button>();
            InputField input = child.GetComponent<InputField>();
            // One child can give several lines, for example a text line and a button line.
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                screen.AppendLine("  " + childPath + ": " + text.text);
            }
            if (input != null)
            {
                screen.AppendLine("  " + childPath + ": [" + input.text + "]");
            }
            // Only partly filled images are listed, so progress bars show and full images do not:
            // 0.4 prints "filled 0.40".
            if (image != null && image.fillAmount < 1)
            {
                screen.AppendLine("  " + childPath + ": filled " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            if (button != null)
            {
                // The bracketed path is exactly what the click command takes.
                screen.AppendLine("  [" + childPath + "]" + (button.interactable ? "" : " (cannot be pressed)"));
            }
            Describe(child, childPath, screen);
        }
    }
}
