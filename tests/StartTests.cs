/*
 * Checks first start and loading of saves: an empty data folder gets default account, doll and
 * option files, saved files load, and a doll table without the present column is rewritten with
 * it. Also covers how the opening ends, the lobby's title and stage window, the title per saved
 * language, and the FPS display.
 */
using System.IO;
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartWritesFreshSavesAndLoadsTheOpening()
    {
        using var p = new Player();
        string o = p.Do("wait 5.2");
        Assert.Contains("[sound] bgm Sound_0", o);
        Assert.Contains("01.OpeningScene loading is done", o);
        // A fresh account row holds Open 0 and 20 coins.
        Assert.EndsWith("\n0,20", p.Saved("AccountFile.csv").TrimEnd());
        // Skips the type and name rows, leaving the ten doll rows.
        string[] dolls = p.Saved("DollFile.csv").Trim().Split('\n').Skip(2).ToArray();
        Assert.Equal(10, dolls.Length);
        Assert.All(dolls, d => Assert.EndsWith(",0,False", d.Trim()));
        Assert.Contains("Option_Language,0", p.Saved("SaveFile.csv"));
        Assert.Contains("Option_BGM,True", p.Saved("SaveFile.csv"));
    }

    [Fact]
    public void SavedAccountLoadsAndOldDollFileIsResaved()
    {
        using var p = new Player("", "AccountFile.csv", "int,int\nOpen,Coin\n2,7\n",
            "DollFile.csv", "int,int\nID,Count\n0,1\n1,0\n100,0\n101,0\n200,0\n201,0\n300,0\n301,0\n400,0\n401,0\n");
        string o = p.Do(Player.ToLobby + "click StartBtn\nlook StageSelect(Clone)");
        Assert.Contains("Medal (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | sprite UI_ICON_LV_2", o);
        Assert.DoesNotContain("Stage_2/Lock ", o);
        Assert.Contains("Stage_3/Lock ", o);
        // The two-column table is saved again with a False present flag per row.
        Assert.Contains("\n0,1,False", p.Saved("DollFile.csv"));
        // The saved 7 coins show in the game's info.
        Assert.Contains("label \"7\"", p.Do("click Stage_2\nclick Stage_2/Start\nwait 4\nlook Info/Coin"));
    }

    [Fact]
    public void OpeningSkipsOrEndsByItselfIntoTheLobby()
    {
        using (var p = new Player())
        {
            string o = p.Do("wait 5.2\nclick Skip\nwait 3.2");
            // Skip sound, its fx and the cutscene end print on consecutive lines.
            Assert.Contains("Skip Sound\n[sound] fx Sound_2\nCutsceneEnd", o.Replace("\r", ""));
            Assert.Contains("02.LobbyScene loading is done", o);
        }
        using (var p = new Player())
        {
            // Without Skip, the cutscene ends on its own within 14.5 s.
            string o = p.Do("wait 14.5");
            Assert.DoesNotContain("Skip Sound", o);
            Assert.Contains("CutsceneEnd", o);
            Assert.Contains("02.LobbyScene loading is done", o);
        }
    }

    [Fact]
    public void LobbyShowsTitleAndOpensTheStageWindow()
    {
        using var p = new Player();
        string o = p.Do(Player.ToLobby + "look UI Root\nclick StartBtn\nlook StageSelect(Clone)");
        Assert.Contains("bg/Title (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | sprite UI_IMG_TITLE_KR", o);
        Assert.Contains("StartBtn/Label (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | label \"시작\"", o);
        Assert.Contains("Stage_0/Start ", o);
        Assert.Contains("Info/Label (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | label \"스테이지 1\"", o);
    }

    [Theory]
    [InlineData("4", "CN")]
    [InlineData("5", "EN")]
    public void TitleOfCnBIsCnAndOfLaterLanguagesEn(string language, string title)
    {
        using var p = Player.FromSave(0, 20, language: language);
        Assert.Contains("sprite UI_IMG_TITLE_" + title + "\n", p.Do(Player.ToLobby + "look bg/Title").Replace("\r", ""));
    }

    [Fact]
    public void FpsDisplayShowsAcrossSceneLoads()
    {
        using var p = new Player();
        // The display reads the same in the logo scene and after the lobby loads.
        Assert.Contains("20.0 ms (50 fps)", p.Do("wait 2\nlook FPS"));
        Assert.Contains("20.0 ms (50 fps)", p.Do(Player.ToLobby + "look"));
    }
}
