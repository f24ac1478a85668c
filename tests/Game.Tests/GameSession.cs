using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using Xunit;

[CollectionDefinition("Start", DisableParallelization = true)]
public class StartCollection
{
}

// The program started as the host starts it (Host.StartScene, then frames), with the stand-in
// servers in process. Each session loads the game into its own load context, so that it begins
// with fresh statics, as a new start of the program does; the test acts as the host's typed
// commands do and reads what `show` prints.
internal sealed class GameSession
{
    /// <summary>
    /// Only these assemblies are loaded anew in each context, and all others are shared from the
    /// default context.
    /// </summary>
    private static readonly string[] s_Own = { "Host", "Assembly-CSharp", "UnityEngine", "NGUI", "UniWebView", "LZMA", "MiniJSON", "CLZF" };
    private static int s_Count;

    private sealed class GameContext : AssemblyLoadContext
    {
        /// <summary>
        /// The counter gives each context a distinct name.
        /// </summary>
        public GameContext() : base("game" + Interlocked.Increment(ref s_Count))
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            // Returning null sends every other assembly to the default context.
            return s_Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
        }
    }

    private readonly Type m_Host;
    public readonly string Folder;

    public Assembly Game { get; }

    // What `show` printed at the start, with the start notice.
    public string Started { get; private set; }

    private GameSession(string folder, string www)
    {
        // Only a session with no folder starts StandIns. Starting again in an earlier folder keeps
        // the same StandIns session running.
        if (folder == null)
        {
            // A new install: the stand-ins' session begins, and the language is Chinese.
            StandIns.Start(www == null ? new string[0] : new[] { Path.Combine(StandIns.Root, www) });
            folder = NewInstall();
        }
        GameContext context = new GameContext();
        m_Host = context.LoadFromAssemblyName(new AssemblyName("Host")).GetType("Host");
        Game = context.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp"));
        // 4 runs frames quickly; AtHostPace raises this to 20.
        m_Host.GetField("FrameSleep").SetValue(null, 4);
        Folder = folder;
        Call("StartScene", Folder);
    }

    // A start of the program, up to the login form (the start notice closed): a new install, or
    // again in the folder of an earlier session. www names a folder of web files served first.
    public static GameSession Start(string folder = null, string www = null)
    {
        GameSession s = new GameSession(folder, www);
        // Any of the three ends the wait, and only the broadcast needs to be closed.
        s.Started = s.WaitFor("UIBroadCast/Content", "UILogin/Login/BtnGuest", "UILobby");
        if (s.Started.Contains("UIBroadCast/Content"))
        {
            s.Click("Camera/Anchor_Center_Up/UIBroadCast/BtnClose");
        }
        if (folder == null)
        {
            s.WaitFor("UILogin/Login/BtnLogin");
        }
        return s;
    }

    // Started and logged in with a phone account the platform holds, up to the lobby.
    public static GameSession LoggedIn(string phone = "13800000001")
    {
        return ToTheLobby(Start(), phone);
    }

    // A second device beside the session in progress, logged in with another account: the
    // stand-ins' session goes on; a new install whose language is Chinese.
    public static GameSession Another(string phone)
    {
        GameSession s = Start(NewInstall());
        s.WaitFor("UILogin/Login/BtnLogin");
        return ToTheLobby(s, phone);
    }

    private static GameSession ToTheLobby(GameSession s, string phone)
    {
        s.Login(phone, "123456");
        s.WaitFor("Anchor_Center/UILobby");
        s.Wait(0.1f);   // the lobby's Start, which opens the Find tab, runs in the next frame
        return s;
    }

    // A new install's saved-data folder: its language is Chinese (1), or English (2).
    internal static string NewInstall(int language = 1)
    {
        string folder = Path.Combine(Path.GetTempPath(), "PokerClientTest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Persistent"));
        File.WriteAllText(Path.Combine(folder, "Persistent", "PlayerPrefs.json"), "{\"Ints\":{\"SY_LastChooseLanguage\":" + language + "}}");
        return folder;
    }

    // From now on frames run at the host's pace, so that the game's clock (game time since the
    // login's SyncTime_Res) keeps to the stand-ins' clock, which times the table's pushes.
    public void AtHostPace()
    {
        m_Host.GetField("FrameSleep").SetValue(null, 20);
    }

    public void Login(string phone, string password)
    {
        Type("Camera/Anchor_Center/UILogin/Login/UserName", phone);
        Type("Camera/Anchor_Center/UILogin/Login/Password", password);
        Click("Camera/Anchor_Center/UILogin/Login/BtnLogin");
    }

    private object Call(string method, params object[] args)
    {
        // The overload is picked by the arguments' runtime types, so a caller must pass exactly
        // float, int or bool as Host declares them.
        return m_Host.GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
    }

    public void Wait(float seconds)
    {
        Call("Wait", seconds);
    }

    public string Show()
    {
        return (string)Call("Show");
    }

    public void Click(string path)
    {
        // Every input is followed by 0.1 s of frames so that the game reacts before the next step.
        Assert.True((bool)Call("Click", path), "no such active object: " + path);
        Wait(0.1f);
    }

    public void Press(string path, bool pressed)
    {
        Assert.True((bool)Call("Press", path, pressed), "no such active object: " + path);
        Wait(0.1f);
    }

    public void Drag(string path, float dx, float dy)
    {
        Assert.True((bool)Call("Drag", path, dx, dy), "no such active object: " + path);
        Wait(0.1f);
    }

    // The device turned, as the host's "screen W H".
    public void Turn(int width, int height)
    {
        Call("Turn", width, height);
        Wait(0.1f);
    }

    public void Type(string path, string text)
    {
        Assert.True((bool)Call("Type", path, text), "no input at " + path);
        Wait(0.1f);
    }

    // Runs frames until `show` prints the text (for at most the given seconds of real time, as the
    // stand-ins keep real time), and returns what it printed.
    public string WaitFor(string text, float seconds = 10f)
    {
        return WaitForAny(seconds, new[] { text });
    }

    // Runs frames until `show` prints one of the texts.
    public string WaitFor(params string[] texts)
    {
        return WaitForAny(10f, texts);
    }

    private string WaitForAny(float seconds, string[] texts)
    {
        string text = string.Join(" or ", texts);
        // The limit is real time from the Stopwatch, not game time.
        for (Stopwatch t = Stopwatch.StartNew(); t.Elapsed.TotalSeconds < seconds;)
        {
            string shown = Show();
            if (texts.Any(shown.Contains))
            {
                return shown;
            }
            Wait(0.1f);
        }
        string last = Show();
        // Assert.Fail throws, so the return only satisfies the compiler.
        Assert.Fail("\"" + text + "\" not shown after " + seconds + " s; received: " + string.Join(", ", StandIns.Game.Received.Select(m => m.Name)) + "; shown:\n" + last);
        return last;
    }

    // Runs frames until the game server has received the request, and returns its json.
    public string WaitForRequest(string name, int count = 1, float seconds = 10f)
    {
        for (Stopwatch t = Stopwatch.StartNew(); t.Elapsed.TotalSeconds < seconds;)
        {
            if (StandIns.Game.Requests(name).Count >= count)
            {
                // count is 1-based, so this returns the count-th request of that name.
                return StandIns.Game.Requests(name)[count - 1].Json;
            }
            Wait(0.1f);
        }
        Assert.Fail(name + " x" + count + " not received; received: " + string.Join(", ", StandIns.Game.Received.Select(m => m.Name)));
        return null;
    }
}
