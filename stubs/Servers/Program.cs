// The stand-in servers, one command: `dotnet run --project stubs/Servers [-- --www DIR ...]`.
// Starts the game server (TCP), the platform (HTTP) and the web files (HTTP) on this machine, at the
// addresses that src/Assets/StreamingAssets/settings.json names, and prints each request they get.
// Each --www DIR is a folder of web files served before stubs/www (for example a newer resource list).
// Tests start them in process with StandIns.Start and Reset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;

public static class StandIns
{
    public static GameServer Game;
    public static Platform Plat;
    public static WebFiles Web;

    // The repository root: the first folder up from the program that holds Game.sln.
    public static string Root
    {
        get
        {
            DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
            while (d != null && !File.Exists(Path.Combine(d.FullName, "Game.sln")))
            {
                d = d.Parent;
            }
            return d != null ? d.FullName : Directory.GetCurrentDirectory();
        }
    }

    public static JsonElement Settings
    {
        get { return JsonDocument.Parse(File.ReadAllText(Path.Combine(Root, "src/Assets/StreamingAssets/settings.json"))).RootElement; }
    }

    public static void Start(params string[] wwwOverlays)
    {
        if (Game != null)
        {
            Reset(wwwOverlays);
            return;
        }
        JsonElement settings = Settings;
        Game = new GameServer(settings.GetProperty("GameServerIP").GetString(), settings.GetProperty("GameServerPort").GetInt32(),
            Path.Combine(Root, "stubs/Servers/game.json"));
        Plat = new Platform(settings.GetProperty("PlatformURL").GetString(), Path.Combine(Root, "stubs/Servers/platform.json"),
            settings.GetProperty("GameServerIP").GetString(), settings.GetProperty("GameServerPort").GetInt32());
        Uri web = new Uri(settings.GetProperty("UrlCheckVersion").GetString());
        Web = new WebFiles(web.GetLeftPart(UriPartial.Authority) + "/", Path.Combine(Root, "stubs/www"), wwwOverlays);
    }

    // A new session: the script from its first entry, the accounts as the file holds them, empty logs,
    // no game connections.
    public static void Reset(params string[] wwwOverlays)
    {
        Game.Reset();
        Plat.Reset();
        Web.Reset(wwwOverlays);
    }

    public static void Main(string[] args)
    {
        List<string> overlays = new List<string>();
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--www")
            {
                overlays.Add(Path.GetFullPath(args[++i]));
            }
        }
        Start(overlays.ToArray());
        Console.WriteLine("stand-ins running; Ctrl-C stops them");
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Print(string line)
    {
        Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
    }
}
