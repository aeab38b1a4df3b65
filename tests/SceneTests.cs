/*
 * Checks scene visuals and loading: most tests run the built player through Player and match its
 * printed dump, while NextSceneLoadsRightAfterTheFirstLoad hosts the scenes inside the test
 * process through Host and inspects SceneLoad, MainSystem and GameObject directly. The inventory
 * test instead runs the separate Equip.dll example and matches its whole output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    [Fact]
    public void WideAndTallScreensGetLetterboxBars()
    {
        using (var p = new Player("-screen-width 2400 -screen-height 1080"))
        {
            string o = p.Do(Player.ToLobby + "look");
            // At 2400 by 1080, a 16:9 view 1080 high is 1920 wide, and 1920 / 2400 = 0.8 leaves
            // bars of 0.1 on each side.
            Assert.Contains("Main Camera (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | camera (x:0.10, y:0.00, width:0.80, height:1.00)", o);
            Assert.Contains("| camera (x:0.00, y:0.00, width:0.10, height:1.00)", o);
            Assert.Contains("| camera (x:0.90, y:0.00, width:0.10, height:1.00)", o);
        }
        using (var p = new Player("-screen-width 1080 -screen-height 2400"))
        {
            string o = p.Do(Player.ToLobby + "look");
            // At 1080 by 2400, a 16:9 view 1080 wide is 607.5 high, and 607.5 / 2400 ≈ 0.25 leaves
            // bars of about 0.37 above and below.
            Assert.Contains("Main Camera (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | camera (x:0.00, y:0.37, width:1.00, height:0.25)", o);
            Assert.Contains("| camera (x:0.00, y:0.00, width:1.00, height:0.37)", o);
            Assert.Contains("| camera (x:0.00, y:0.63, width:1.00, height:0.37)", o);
        }
        using (var p = new Player())
        {
            string o = p.Do(Player.ToLobby + "look");
            Assert.Contains("Main Camera (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | camera (x:0.00, y:0.00, width:1.00, height:1.00)", o);
            // At the default size the main camera fills the screen and no bar objects are made.
            Assert.DoesNotContain("BackScissor", o);
        }
    }

    [Fact]
    public void TrainWheelsTurnOppositeWaysAndRodsCircle()
    {
        using var p = new Player();
        p.Do(Player.ToLobby);
        string a = p.Do("look Train"), b = p.Do("wait 0.1\nlook Train");
        // Reads the z rotation from a wheel's line in the dump.
        float Z(string o, string wheel) => float.Parse(Regex.Match(o, wheel + @" .* rot \([\d.]+, [\d.]+, ([\d.]+)\)").Groups[1].Value);
        // In 0.1 s the left wheel turns back 50 degrees and the right wheel forward 50; adding 360
        // keeps the left result in 0 to 360, and values are compared to one decimal place.
        Assert.Equal((Z(a, "wheelL1") - 50 + 360) % 360, Z(b, "wheelL1"), 1);
        Assert.Equal((Z(a, "wheelR2") + 50) % 360, Z(b, "wheelR2"), 1);
        Assert.NotEqual(Regex.Match(a, "lodL1 [^|]*").Value, Regex.Match(b, "lodL1 [^|]*").Value);
        Assert.NotEqual(Regex.Match(a, "lodR3 [^|]*").Value, Regex.Match(b, "lodR3 [^|]*").Value);
    }

    [Fact]
    public void TextureSequenceStepsAndStopsAtTheLast()
    {
        using var p = new Player();
        Assert.Contains("| texture Seq_0", p.Do(Player.ToLobby + "look Sequence"));
        Assert.Contains("| texture Seq_1", p.Do("wait 0.5\nlook Sequence"));
        Assert.Contains("| texture Seq_2", p.Do("wait 0.5\nlook Sequence"));
        // Frames step every 0.5 s and the sequence holds Seq_2 instead of looping.
        Assert.Contains("| texture Seq_2", p.Do("wait 2\nlook Sequence"));
    }

    [Fact]
    public void EffectShowsAfterItsDelayAndHidesWithItsObject()
    {
        using var p = new Player();
        p.Do(Player.ToLobby);
        // The effect has a delay: it is still hidden 0.3 s after ActiveOn but shows by 0.8 s.
        Assert.DoesNotContain("texture", p.Do("send Effect ActiveOn\nwait 0.3\nlook Effect"));
        string o = p.Do("wait 0.5\nlook Effect");
        Assert.Contains("| texture Seq_0", o);
        Assert.Contains("scale", o);
        // A second later the line has no scale part, going from rot straight to the texture.
        Assert.Contains("Effect (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | texture Seq_0", p.Do("wait 1\nlook Effect"));
        o = p.Do("send Effect ActiveOff\nwait 1.5\nlook Effect");
        Assert.Contains("scale (0.00, 0.00, 0.00)", o);
        Assert.DoesNotContain("texture", o);
        Assert.Contains("| texture Seq_0", p.Do("send Effect ActiveOn\nwait 1.5\nlook Effect"));
        // The object-level message names are used as they stand; Off deactivates the whole object
        // with no wait, and On brings it back with its texture.
        Assert.Contains("no active object Effect", p.Do("send Effect ObecjtActiveOff\nlook Effect"));
        Assert.Contains("| texture Seq_0", p.Do("send Effect ObecjtActiveOn\nlook Effect"));
    }

    [Fact]
    public void DropPointsShowTheirGizmos()
    {
        using var p = new Player();
        string o = p.Do(Player.ToGame + "look DollDropPos");
        // Five drop points at height 14 draw spheres of radius 0.3, and one draws a red cube.
        Assert.Equal(5, Regex.Matches(o, @"gizmo sphere \(-?\d.00, 14.00, -?\d.00\) radius 0.3").Count);
        Assert.Contains("gizmo cube (2.00, 14.00, 1.00) size (0.50, 0.50, 0.50) colour (1, 0, 0, 1)", o);
    }

    [Fact]
    public void NextSceneLoadsRightAfterTheFirstLoad()
    {
        var log = new StringWriter();
        // Scene messages go to the console, so it is captured here to read the load log.
        Console.SetOut(log);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("crane").FullName);
        Host.Start("00.LogoScene", 1280, 720);
        // Queues the lobby before the first load has finished.
        SceneLoad.getInstance.NextScene("02.LobbyScene", LoadSceneMode.Single);
        // After 5.2 s the opening has loaded but the lobby is only announced: LobbyManager is
        // absent and loading is still in progress.
        Host.Wait(5.2f);
        Assert.Contains("01.OpeningScene loading is done", log.ToString());
        Assert.Contains("02.LobbyScene is nextscene", log.ToString());
        Assert.Null(GameObject.Find("LobbyManager"));
        Assert.True(SceneLoad.getInstance.isLoading());
        Assert.NotEqual("02.LobbyScene", MainSystem.curScene);
        Host.Wait(2.2f);
        Assert.Contains("02.LobbyScene loading is done", log.ToString());
        Assert.NotNull(GameObject.Find("LobbyManager"));
    }

    [Fact]
    public void InventoryExampleEquipsAndSwapsItems()
    {
        var run = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Equip.dll") + "\"") { RedirectStandardOutput = true });
        // Removing carriage returns lets the \n in the patterns match on any platform.
        string o = run.StandardOutput.ReadToEnd().Replace("\r", "");
        run.WaitForExit();
        Assert.Contains("Warning: Can't resolve the item ID of 99", o);
        Assert.Matches(@"Equipped by EquipItems:\n  Weapon: \w+ Sword \(level ([1-9]|10)\)\n  Head: \w+ Helmet \(level \d+\)\n  weapon slot shows: \w+ Sword", o);
        Assert.Matches(@"After clicking EquipRandomItem:\n  \w+: .*\n  weapon slot shows", o);
        // Clicking the weapon slot unequips it, so the slot reads empty.
        Assert.Matches(@"After clicking the weapon slot:\n(  (Shield|Head): .*\n)*  weapon slot shows: \(empty\)", o);
        Assert.Matches(@"After clicking the weapon slot again:\n  Weapon: \w+ (Sword|Axe)", o);
    }
}
