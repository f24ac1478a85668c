// The host example: does Unity's part and no more. It makes the first scene's objects that the
// code finds by name, runs frames, and reads typed commands as the player's finger and eyes:
//   show | click PATH | type PATH TEXT | press PATH | release PATH | drag PATH DX DY | screen W H | wait SECONDS | quit
using System;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// 50 frames make one second of game time, so Wait(0.1f) runs about 5 frames and sleeps about
    /// 100 ms at the default FrameSleep.
    /// </summary>
    public const float FrameTime = 0.02f;

    // Milliseconds of real time a frame waits for (tests run the frames faster).
    public static int FrameSleep = 20;

    /// <summary>
    /// Find looks under this object first, so the paths that Show prints can be given straight to
    /// click, type and drag.
    /// </summary>
    public static GameObject UIRootObject;

    // The first scene: "GameFramework" with the engine entry, and the UI root with its anchors.
    public static void StartScene(string rootFolder)
    {
        PlayerLoop.Reset();
        Application.RootFolder = rootFolder;
        UIRootObject = new GameObject("UI Root (2D)");
        UIRootObject.AddComponent<UIRoot>();
        UIRootObject.AddComponent<UIRootMsgReceiver>();
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = UIRootObject.transform;
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        camera.AddComponent<ListenCamer>();
        // These names must match those in UIFormManager.GetAnchorName and UIFormRes.GetUIForm,
        // which look the anchors up by name and put forms under them.
        foreach (string anchor in new[] { "Anchor_Center", "Anchor_Center_Up", "Anchor_Center_Out" })
        {
            GameObject go = new GameObject(anchor);
            go.transform.parent = camera.transform;
        }
        // Made after the UI root and its anchors, so the forms the framework opens find their
        // anchor when it starts.
        GameObject framework = new GameObject("GameFramework");
        framework.AddComponent<EngineFramework>();
        framework.AddComponent<Assets.Code.AutoUpdateRes.AssetUpdate>();
        framework.AddComponent<UIAnim>();
        framework.AddComponent<ZSDK>();
        new GameObject("PubAudio").AddComponent<PubAudioPlayer>();
    }

    // Runs frames for the given seconds of game time, in step with the clock so that
    // downloads and the game server's answers arrive as they would.
    public static void Wait(float seconds)
    {
        // Runs about seconds / FrameTime frames; zero or negative seconds run none.
        for (float t = 0f; t < seconds; t += FrameTime)
        {
            PlayerLoop.Step(FrameTime);
            Thread.Sleep(FrameSleep);
        }
    }

    public static GameObject Find(string path)
    {
        Transform t = UIRootObject.transform.Find(path);
        // A path not under the UI root falls back to a scene-wide GameObject.Find.
        return t != null ? t.gameObject : GameObject.Find(path);
    }

    public static bool Click(string path)
    {
        GameObject go = Find(path);
        // A missing or inactive object takes no click, so the command reports "no such active
        // object".
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        // Only OnClick is sent, with no OnPress pair around it.
        UICamera.Notify(go, "OnClick", null);
        return true;
    }

    // A finger put on the object (OnPress true) or lifted from it (OnPress false), as NGUI sends it.
    public static bool Press(string path, bool pressed)
    {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        UICamera.Notify(go, "OnPress", pressed);
        // A release clears the finger whatever object it names.
        Input.finger = pressed ? go : null;
        return true;
    }

    // A finger moved DX, DY pixels on the object, as NGUI sends it: on a pressed object only the
    // move, otherwise pressed, moved and lifted. The pointer (Input.mousePosition) moves with it.
    public static bool Drag(string path, float dx, float dy)
    {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        // If an earlier "press" is still held, the press and lift below are skipped so that press
        // stays held.
        bool held = UICamera.IsPressed(go);
        if (!held)
        {
            UICamera.Notify(go, "OnPress", true);
        }
        // Moved before OnDrag so handlers read the new pointer, e.g. drag by 10 -5 from (0,0)
        // leaves it at (10,-5).
        Input.mousePosition += new Vector3(dx, dy, 0f);
        UICamera.Notify(go, "OnDrag", new Vector2(dx, dy));
        if (!held)
        {
            UICamera.Notify(go, "OnPress", false);
        }
        return true;
    }

    // The device turned: the screen takes its new size in pixels unless the game holds the
    // orientation (Unity's Screen.orientation and autorotate settings).
    public static void Turn(int width, int height)
    {
        // A square screen counts as portrait.
        bool landscape = width > height;
        // Under AutoRotation the turn is dropped when autorotation to that shape is off; under a
        // fixed orientation it is dropped when the shape differs, e.g. LandscapeLeft ignores
        // "screen 720 1280".
        if (Screen.orientation == ScreenOrientation.AutoRotation
            ? !(landscape ? Screen.autorotateToLandscapeLeft || Screen.autorotateToLandscapeRight : Screen.autorotateToPortrait)
            : landscape != (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight))
        {
            return;
        }
        Screen.width = width;
        Screen.height = height;
    }

    public static bool Type(string path, string text)
    {
        GameObject go = Find(path);
        // The UIInput must sit on the object itself; unlike Click, an inactive object is accepted.
        UIInput input = go != null ? go.GetComponent<UIInput>() : null;
        if (input == null)
        {
            return false;
        }
        input.value = text;
        return true;
    }

    // Each active label's path and text, sprite names (and atlases), texture sizes, input values and toggle states.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        Show(UIRootObject.transform, "", sb);
        return sb.ToString();
    }

    private static void Show(Transform t, string path, StringBuilder sb)
    {
        // Checking activeSelf is enough because the walk never enters an inactive parent.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        UIInput input = t.GetComponent<UIInput>();
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        UIToggle toggle = t.GetComponent<UIToggle>();
        UITexture texture = t.GetComponent<UITexture>();
        // An object with both an input and a label shows only the input's value.
        if (input != null)
        {
            sb.AppendLine(path + "  input \"" + input.value + "\"");
        }
        else if (label != null && !string.IsNullOrEmpty(label.text))
        {
            // Newlines are escaped so each entry stays on one line.
            sb.AppendLine(path + "  \"" + label.text.Replace("\n", "\\n") + "\"");
        }
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            sb.AppendLine(path + "  sprite " + sprite.spriteName + (sprite.atlas != null ? " (" + sprite.atlas.name + ")" : ""));
        }
        if (texture != null && texture.mainTexture != null)
        {
            sb.AppendLine(path + "  texture " + texture.mainTexture.width + "x" + texture.mainTexture.height);
        }
        if (toggle != null)
        {
            sb.AppendLine(path + "  toggle " + (toggle.value ? "on" : "off"));
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            // Direct children of the UI root get bare names, e.g. "Camera", then
            // "Camera/Anchor_Center".
            Show(child, path.Length == 0 ? child.name : path + "/" + child.name, sb);
        }
    }

    public static void Main(string[] args)
    {
        StartScene(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "PokerClient"));
        // Lets the first frames run, so the framework starts before the first command is read.
        Wait(1f);
        Console.WriteLine("commands: show | click PATH | type PATH TEXT | press PATH | release PATH | drag PATH DX DY | screen W H | wait SECONDS | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // At most three parts, so TEXT in "type PATH TEXT" keeps its spaces; a PATH cannot
            // hold one.
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "show":
                    Console.Write(Show());
                    break;
                case "click":
                    Console.WriteLine(words.Length > 1 && Click(words[1]) ? "clicked" : "no such active object");
                    // A few frames run after each action so its handlers act before the next
                    // command.
                    Wait(0.1f);
                    break;
                case "type":
                    Console.WriteLine(words.Length > 2 && Type(words[1], words[2]) ? "typed" : "no input there");
                    Wait(0.1f);
                    break;
                case "press":
                case "release":
                    Console.WriteLine(words.Length > 1 && Press(words[1], words[0] == "press") ? words[0] + "d" : "no such active object");
                    Wait(0.1f);
                    break;
                case "drag":
                    // Split fully because DX and DY are separate words; the invariant culture
                    // reads "1.5" the same under any locale.
                    string[] d = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Console.WriteLine(d.Length > 3 && Drag(d[1], float.Parse(d[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(d[3], System.Globalization.CultureInfo.InvariantCulture)) ? "dragged" : "no such active object");
                    Wait(0.1f);
                    break;
                case "screen":
                    // the device turned: the screen's new width and height in pixels
                    string[] wh = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Turn(int.Parse(wh[1]), int.Parse(wh[2]));
                    Wait(0.1f);
                    break;
                case "wait":
                    // With no number given, one second is waited.
                    Wait(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
                    break;
                case "quit":
                    // the app ends, and with it the game's network thread
                    Environment.Exit(0);
                    return;
                default:
                    Console.WriteLine("unknown command");
                    break;
            }
        }
    }
}
