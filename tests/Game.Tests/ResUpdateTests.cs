using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using Assets.Code.AutoUpdateRes;
using UnityEngine;
using Xunit;

// The resource update (AssetUpdate), through the program as the host starts it: stubs/www keeps the
// shipped list (ResMainVer:1); stubs/www-update holds a newer list (ResMainVer:2) whose Config_Txt
// bundle (Config/Config_Txt.7z, LZMA over a zip) holds the shipped tables with the login button's
// label (50070006) changed.
[Collection("Start")]
public class ResUpdateTests
{
    /// <summary>
    /// Holds the list with ResMainVer:2 and the changed Config_Txt bundle that the first test
    /// serves in place of the shipped list.
    /// </summary>
    private const string NewerList = "stubs/www-update";
    private const string Ok = "Camera/Anchor_Center_Up/UIMessageBox/BtnOk";

    [Fact]
    public void AStartAgainstTheNewerListDownloadsChecksAndUnpacksTheBundleAndASecondStartDoesNothing()
    {
        // A new install (English), started against the newer list, its paths written with
        // backslashes (as DownLoadRes.GetResDir reads them).
        string folder = GameSession.NewInstall(2);
        // Only the list text is rewritten below. The bundle bytes are copied as they are, so the
        // list line's size and SHA1 still describe them.
        string www = Path.Combine(folder, "www", "res");
        Directory.CreateDirectory(Path.Combine(www, "Config"));
        File.Copy(Path.Combine(StandIns.Root, NewerList, "res", "Config", "Config_Txt.7z"), Path.Combine(www, "Config", "Config_Txt.7z"));
        File.WriteAllText(Path.Combine(www, "ServerFileList.txt"), File.ReadAllText(Path.Combine(StandIns.Root, NewerList, "res", "ServerFileList.txt")).Replace('/', '\\'));
        StandIns.Start(Path.Combine(folder, "www"));

        GameSession game = GameSession.Start(folder);
        // The size is the list line's 14200 bytes over 1024: 13.867, shown to two places as
        // 13.87K.
        game.WaitFor("UIMessageBox/Content  \"Dear player, an update is available.\\nDownload 13.87K of update files?");
        game.Click(Ok);
        game.WaitFor("UILogin/Login/BtnLogin/Label  \"Log in to play\"");
        string bundle = Path.Combine(folder, "Persistent", "ResUpdate", "Config", "Config_Txt.unity3d");
        Assert.True(File.Exists(bundle));
        // After unpacking, only the .unity3d is kept; the downloaded .7z is gone.
        Assert.False(File.Exists(Path.ChangeExtension(bundle, ".7z")));
        string[] list = File.ReadAllLines(Path.Combine(folder, "Persistent", "LocalResList.txt"));
        // The local list keeps the line as the server list wrote it: backslash path, version 2,
        // size 14200 and SHA1, tab-separated.
        Assert.Contains("Config\\Config_Txt\t2\t14200\t3bbc9922f338d2251d7d8994078f6631f6df02a9", list);
        // The last line holds the main version taken from ResMainVer:2.
        Assert.Equal("2", list[list.Length - 1]);

        // An unchanged write time on the second start shows the bundle was neither fetched nor
        // unpacked again.
        DateTime unpacked = File.GetLastWriteTimeUtc(bundle);
        GameSession again = GameSession.Start(folder);
        string shown = again.WaitFor("UILogin/Login/BtnLogin/Label  \"Log in to play\"");
        Assert.DoesNotContain("UIMessageBox", shown);
        Assert.Equal(unpacked, File.GetLastWriteTimeUtc(bundle));

        // The bundle's table is the shipped one: a recent row, the room info's blinds, in English.
        again.Login("13800000001", "123456");
        again.WaitFor("UILobby/Find/FindItem/Near/Player");
        again.Click("Camera/Anchor_Center/UILobby/Tabs/Fast");
        again.Type("Camera/Anchor_Center/UILobby/Fast/RoomID", "123456");
        again.Click("Camera/Anchor_Center/UILobby/Fast/BtnJoin");
        again.WaitFor("UIGame/RoomNum");
        again.Click("Camera/Anchor_Center/UIGame/RoomInfoBG");
        again.WaitFor("UIGame/RoomInfo/Info/Blinds  \"Blinds: 5/10\"");
    }

    [Fact]
    public void ANewerListFoundAtLoginAsksForARestartInsteadOfLoggingIn()
    {
        GameSession game = GameSession.Start();
        // The start's check has already read the shipped list; only the later check at login sees
        // the newer one.
        StandIns.Web.Reset(new[] { Path.Combine(StandIns.Root, NewerList) });
        // The start's check counts for ten minutes (UILogin.BeginGame): the player waited that long.
        FieldInfo last = game.Game.GetType("Assets.Code.AutoUpdateRes.AssetUpdate").GetField("lLastResCheckTime");
        // One tick past ten minutes, so the start's check no longer counts and login checks again.
        last.SetValue(null, (long)last.GetValue(null) - TimeSpan.FromMinutes(10).Ticks - 1);
        game.Login("13800000001", "123456");
        game.WaitFor("UIMessageBox/Content  \"游戏有更新，请完全结束进程后重新启动。谢谢！\"");
        // The restart box replaces the login, so no login request reaches the platform.
        Assert.DoesNotContain(StandIns.Plat.Received, r => (string)r["fnName"] == "loginByMobileNums");
    }
}

// The rules the resource update rests on: a list line's parse and format, the ResUpdate folder
// guard and the SHA1 check of a download against its list line.
public class ResUpdateRuleTests
{
    [Fact]
    public void AListLineParsesAndFormatsBackAndAShortLineLeavesTheDefaults()
    {
        DownLoadRes res = new DownLoadRes();
        // The trailing CRLF is dropped, so GetLineText gives the line back without it.
        res.SetProperties("Config/Config_Txt\t2\t10944\tb65bea7954ff14351273f936133f0a28dc2e9751\r\n");
        Assert.Equal("Config/Config_Txt", res.m_PathFile);
        Assert.Equal("Config_Txt", res.m_PrefabName);
        Assert.Equal(2, res.m_Version);
        Assert.Equal(10944, res.m_Size);
        Assert.Equal("Config/Config_Txt\t2\t10944\tb65bea7954ff14351273f936133f0a28dc2e9751", res.GetLineText());

        DownLoadRes windows = new DownLoadRes();
        // A backslash path still gives forward slashes from GetResDir, and the last segment as the
        // prefab name.
        windows.SetProperties("Config\\Config_Csv\t1\t11519\t1f20");
        Assert.Equal("Config/Config_Csv", windows.GetResDir());
        Assert.Equal("Config_Csv", windows.m_PrefabName);

        DownLoadRes header = new DownLoadRes();
        // A line without tabs, like the list's header, leaves the path empty and the size 0.
        header.SetProperties("ResMainVer:2");
        Assert.Equal(string.Empty, header.m_PathFile);
        Assert.Equal(0, header.m_Size);
    }

    [Fact]
    public void OnlyPathsInsideResUpdateAreTaken()
    {
        MethodInfo inside = typeof(AssetUpdate).GetMethod("IsInResUpdateDir", BindingFlags.NonPublic | BindingFlags.Static);
        Assert.True((bool)inside.Invoke(null, new object[] { "Config/Config_Txt" }));
        Assert.False((bool)inside.Invoke(null, new object[] { "../LocalResList" }));
        Assert.False((bool)inside.Invoke(null, new object[] { "Config/../../PlayerPrefs" }));
        // This folder's name starts with ResUpdate, so the guard has to compare whole folder
        // names, not a string prefix.
        Assert.False((bool)inside.Invoke(null, new object[] { "../ResUpdateOther/x" }));
    }

    [Fact]
    public void ADownloadPassesTheSha1CheckInEitherCaseAndFailsWithAnotherHash()
    {
        // A fresh name each run keeps runs from sharing the file.
        string name = "Test/Sha1-" + Guid.NewGuid().ToString("N");
        // CheckSha1 finds the download as the list line's path plus .7z under ResUpdate.
        string file = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + name + ".7z";
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        byte[] data = { 1, 2, 3, 4, 5 };
        File.WriteAllBytes(file, data);
        try
        {
            // ToHexString gives upper case; the lower-case form is tried too.
            string sha1 = Convert.ToHexString(SHA1.HashData(data));
            // AddComponent needs a GameObject to hold the component.
            AssetUpdate update = new GameObject("GameFramework").AddComponent<AssetUpdate>();
            MethodInfo check = typeof(AssetUpdate).GetMethod("CheckSha1", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (string crc in new[] { sha1.ToLowerInvariant(), sha1, "0000000000000000000000000000000000000000" })
            {
                DownLoadRes res = new DownLoadRes();
                res.SetProperties(name + "\t1\t5\t" + crc);
                Assert.Equal(crc != "0000000000000000000000000000000000000000", (bool)check.Invoke(update, new object[] { res }));
            }
        }
        finally
        {
            // Deleted even when an assertion fails, so no stray file stays in the persistent
            // folder.
            File.Delete(file);
        }
    }
}
