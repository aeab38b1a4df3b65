/*
 * Drives the built game through Player with typed click, wait, drag, key and look lines, and
 * checks lobby behaviour against the printed scene dump and the CSV files saved in the data
 * folder. Each test starts a fresh process, most from a save built by Player.FromSave or
 * RoomPlayer, and reaches the lobby through Player.ToLobby before opening windows and tabs. Do
 * returns only what was printed for its own lines, so each command and the look that checks it are
 * sent in one call.
 */
using System.Text.RegularExpressions;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Doll table with a type row, a name row, then ID, count and present flag for ten dolls; dolls
    /// 0, 1, 100, 200 and 201 have nonzero counts, and only doll 100 is already presented.
    /// </summary>
    const string Room = "int,int,bool\nID,Count,isPresent\n0,20,False\n1,5,False\n100,25,True\n101,0,False\n200,20,False\n201,3,False\n300,0,False\n301,0,False\n400,0,False\n401,0,False\n";

    static Player RoomPlayer()
    {
        // Account Open 2, Coin 7 with the Room table; no option save is written beforehand.
        return new Player("", "AccountFile.csv", "int,int\nOpen,Coin\n2,7\n", "DollFile.csv", Room);
    }

    [Fact]
    public void UnlockedStageIsChosenLockedOneOnlySoundsAndArrowsPage()
    {
        // With Open 2, Stage_3 is the first locked stage, as StartTests also checks through the
        // Lock objects.
        using var p = Player.FromSave(2, 7);
        p.Do(Player.ToLobby + "click StartBtn");
        // Choosing an unlocked stage plays fx Sound_7 and moves the Start button to it; the info
        // label counts from one, so Stage_1 reads stage 2.
        string o = p.Do("click Stage_1\nlook StageSelect(Clone)");
        Assert.Contains("[sound] fx Sound_7", o);
        Assert.Contains("Stage_1/Start ", o);
        Assert.DoesNotContain("Stage_0/Start ", o);
        Assert.Contains("label \"스테이지 2\"", o);
        // A locked stage plays a different fx and leaves the selection on Stage_1.
        o = p.Do("click Stage_3\nlook Windows/Info");
        Assert.Contains("[sound] fx Sound_2", o);
        Assert.DoesNotContain("Sound_7", o);
        Assert.Contains("label \"스테이지 2\"", o);
        // The wait lets the page slide finish: page 0's tab image is dimmed to alpha 0.5, the
        // stage strip sits at x -1270, and only the left arrow keeps a sprite.
        o = p.Do("click HorImages/right\nwait 3\nlook GameTab/Windows");
        Assert.Matches(@"StageTabImg_0 .*alpha 0.5", o);
        Assert.DoesNotMatch(@"StageTabImg_1 .*alpha", o);
        Assert.Matches(@"Windows/Stages \(-1270.00, -90.00", o);
        Assert.Matches(@"HorImages/left .*\| sprite", o);
        Assert.DoesNotMatch(@"HorImages/right .*\| sprite", o);
        Assert.DoesNotMatch(@"HorImages/left .*\| sprite", p.Do("click HorImages/left\nlook HorImages"));
    }

    [Fact]
    public void StartLoadsTheGameWithTheStagesMusic()
    {
        using (var p = Player.FromSave(0, 20))
            Assert.Contains("[sound] bgm Sound_15", p.Do(Player.ToGame));
        using (var p = Player.FromSave(4, 20))
        {
            // Open 4 is needed so Stage_4 can be started; each stage brings its own music and
            // machine texture.
            string o = p.Do(Player.ToLobby + "click StartBtn\nclick Stage_4\nclick Stage_4/Start\nwait 4\nlook BG/Machine");
            Assert.Contains("[sound] bgm Sound_20", o);
            Assert.Contains("_MainTex=Crane_Tex_5", o);
        }
    }

    [Fact]
    public void InfoShowsTheStageAndExitCloses()
    {
        // Counts of one for dolls 0 and 1 make stage 1's goal label read 2/3.
        using var p = Player.FromSave(0, 20, 1, 1);
        string o = p.Do(Player.ToLobby + "click StartBtn\nclick Info\nwait 1\nlook InfoPopup(Clone)");
        Assert.Contains("StageName (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | label \"스테이지 1\"", o);
        Assert.Contains("label \"스테이지 1의 인형을 모으세요\"", o);
        Assert.Contains("Goal/text (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | label \"2/3\"", o);
        Assert.Contains("sprite UI_DOLL_LV1_00", o);
        Assert.Contains("sprite UI_DOLL_LV1_01", o);
        Assert.Contains("sprite UI_MACHINE_LV0", o);
        Assert.Contains("no active object", p.Do("click InfoPopup(Clone)/Images/Exit\nwait 1\nlook InfoPopup(Clone)"));
    }

    [Fact]
    public void SoundOptionsAreSavedAndHoldAfterRestart()
    {
        string save;
        // On a phone that writes 0.7 as 0,7.
        using (var p = new Player("de_DE.UTF-8", "", new string[0]))
        {
            p.Do(Player.ToLobby + "click StartBtn\nclick StageSelect(Clone)/Option\nwait 1");
            // The pattern at the next assert matches an On line with no | part, so after the
            // toggle the On image draws nothing.
            string o = p.Do("click BGM/Btn\nclick Fx/Btn\nlook Images/BGM");
            Assert.Contains("[sound] fx Sound_3", o);
            Assert.Matches(@"BGM/Btn/On \([^|]*\n", o);
            // The drag of -30 lowers the BGM volume to 0.7; with Fx now off, neither it nor the
            // Exit click prints an fx sound.
            Assert.DoesNotContain("[sound] fx", p.Do("drag BGM/Slider -30 0\nclick OptionPopup(Clone)/Images/Exit"));
            save = p.Saved("SaveFile.csv");
            Assert.Contains("Option_BGM,False", save);
            // The value is written with a dot even under the German locale, so the save reads back
            // the same on any phone.
            Assert.Contains("Option_BGMValue,0.7", save);
            Assert.Contains("Option_Fx,False", save);
        }
        using (var p = new Player("de_DE.UTF-8", "", new[] { "SaveFile.csv", save }))
        {
            string o = p.Do(Player.ToLobby + "click StartBtn\nclick StageSelect(Clone)/Option\nwait 1\nlook Images/BGM");
            // With both options off in the save, not even the lobby music prints.
            Assert.DoesNotContain("[sound]", o);
            Assert.Matches(@"BGM/Btn/On \([^|]*\n", o);
            Assert.Contains("bar 0.70", o);
            Assert.Contains("[sound] fx Sound_3", p.Do("click Fx/Btn"));
            // Turning BGM back on restarts bgm Sound_0 at once.
            Assert.Contains("[sound] bgm Sound_0", p.Do("click BGM/Btn"));
        }
    }

    [Fact]
    public void ChosenLanguageIsSavedAndTheGameComesBackInIt()
    {
        using var p = new Player();
        string o = p.Do(Player.ToLobby + "click StartBtn\nclick StageSelect(Clone)/Option\nwait 1\nclick Images/Language\nwait 1\nlook Contries");
        // Before the choice, KR's sprite part names nothing and EN is dimmed to alpha 0.5.
        Assert.Matches(@"Contries/KR [^\n]*\| sprite \s*\n", o);
        Assert.Matches(@"Contries/EN .*alpha 0.5", o);
        p.Do("click Contries/EN");
        Assert.Contains("Option_Language,1", p.Saved("SaveFile.csv"));
        // The lines after the choice run through the logo scene again, so these waits stand in for
        // Player.ToLobby; the title then uses the EN sprite and an English label.
        o = p.Do("wait 8.2\nclick Skip\nwait 3.2\nlook UI Root");
        Assert.Contains("00.LogoScene loading is done", o);
        Assert.Contains("label \"Start\"", o);
        Assert.Contains("sprite UI_IMG_TITLE_EN", o);
    }

    [Fact]
    public void CreatorClosesByExitOrBackKeyAndLeavesOptionsOpen()
    {
        using var p = new Player();
        p.Do(Player.ToLobby + "click StartBtn\nclick StageSelect(Clone)/Option\nwait 1");
        // Both ways of closing run in turn in one process, and each pass reopens the creator popup
        // first.
        foreach (string close in new[] { "click CreatorPopup(Clone)/Images/Exit", "key Escape" })
        {
            Assert.Contains("CreatorPopup(Clone)/Images/Exit", p.Do("click Images/Creator\nwait 1\nlook CreatorPopup(Clone)"));
            string o = p.Do(close + "\nwait 1\nlook CreatorPopup(Clone)\nlook OptionPopup(Clone)/Images/Name");
            Assert.Contains("no active object CreatorPopup(Clone)", o);
            Assert.Contains("label \"설정\"", o);
        }
    }

    [Fact]
    public void RoomTabListsCaughtDollsAndPutsThemInTheRoom()
    {
        using var p = RoomPlayer();
        string o = p.Do(Player.ToLobby + "click StartBtn\nclick RoomTab\nlook RoomTab/Windows\nlook RoomCamera(Clone)\nlook RoomFrame(Clone)");
        // Dolls with a count are listed with it; doll 101, with count 0, gets no entry.
        Assert.Contains("RoomDoll_1/Count (0.00, 225.00, 0.00) rot (0.00, 0.00, 0.00) | label \"5\"", o);
        Assert.Contains("RoomDoll_201/Count", o);
        Assert.DoesNotContain("RoomDoll_101", o);
        // Doll 100 was presented in the save, so its event icon is already the check.
        Assert.Contains("RoomDoll_100/Img_Event (120.00, 225.00, 0.00) rot (0.00, 0.00, 0.00) | sprite UI_ICON_CHECK_H72", o);
        Assert.Matches(@"StagePoint_0/Doll_0\(Clone\) .* scale \(1.20, 1.20, 1.20\)", o);
        Assert.Matches(@"StagePoint_1/Doll_100\(Clone\) .* scale \(1.20, 1.20, 1.20\)", o);
        // Doll 200 goes to Point_0 at scale 0.8 rather than to a third stage point.
        Assert.DoesNotContain("StagePoint_2/", o);
        Assert.Matches(@"Point_0/Doll_200\(Clone\) .* scale \(0.80, 0.80, 0.80\)", o);
        Assert.Matches(@"Point_1/Doll_201\(Clone\) .* scale \(0.50, 0.50, 0.50\)", o);
        Assert.Contains("label \"드래그해서 방을 둘러보세요\"", o);
        // A drag of 3000 turns the camera 11.31 degrees, but a drag three times as long the other
        // way ends only about 11.5 degrees left of zero, read as 348.47, so the turn is bounded.
        Assert.Contains("RoomCamera(Clone) (0.00, 0.00, 0.00) rot (0.00, 11.31, 0.00)", p.Do("drag RoomFrame(Clone) 3000 0\nlook RoomCamera(Clone)"));
        Assert.Contains("RoomCamera(Clone) (0.00, 0.00, 0.00) rot (0.00, 348.47, 0.00)", p.Do("drag RoomFrame(Clone) -9000 0\nlook RoomCamera(Clone)"));
        // Leaving the room tab deactivates the room camera.
        Assert.Contains("no active object RoomCamera(Clone)", p.Do("click GameTab\nlook RoomCamera(Clone)"));
    }

    [Fact]
    public void PresentingADollSavesItAndTheCheckTakesNoClicks()
    {
        using var p = RoomPlayer();
        p.Do(Player.ToLobby + "click StartBtn\nclick RoomTab");
        Assert.Contains("RoomDoll_0/Img_Event (-120.00, 225.00, 0.00) rot (0.00, 0.00, 0.00) | sprite UI_FRAME_LOVE", p.Do("look RoomDoll_0"));
        // Clicking the heart frame sends the present, opens the popup and swaps the icon to the
        // check.
        string o = p.Do("click RoomDoll_0/Img_Event\nwait 1\nlook PresentPopup(Clone)\nlook RoomDoll_0");
        Assert.Contains("label \"선물을 보냈습니다\"", o);
        Assert.Contains("RoomDoll_0/Img_Event (-120.00, 225.00, 0.00) rot (0.00, 0.00, 0.00) | sprite UI_ICON_CHECK_H72", o);
        // Doll 0's row is saved with its present flag set to True.
        Assert.Contains("\n0,20,True", p.Saved("DollFile.csv"));
        // Once presented, the harness reports that the icon takes no clicks.
        Assert.Contains("takes no clicks", p.Do("click RoomDoll_0/Img_Event"));
        o = p.Do("key Escape\nwait 1\nlook PresentPopup(Clone)\nlook BackBtn");
        Assert.Contains("no active object PresentPopup(Clone)", o);
        // Escape closes only the present popup; the quit prompt does not open behind it.
        Assert.DoesNotContain("게임을 종료할까요?", o);
    }

    [Fact]
    public void ClearWindowShowsOnceAfterAStageOpened()
    {
        using var p = Player.FromSave(0, 20, 2);
        p.Do(Player.ToGame);
        // Catch drops the crane and lands the first doll in the exit.
        p.Catch();
        // GameEnd opens the back prompt and Enter returns to the lobby.
        p.Do("wait 5\nclick GameEnd\nclick BackBtn/BackBtn(Clone)/Images/Enter\nwait 4");
        string o = p.Do("click RoomTab\nwait 1\nlook ClearPopup(Clone)");
        Assert.Contains("label \"스테이지 클리어!\"", o);
        Assert.Contains("no active object", p.Do("click ClearPopup(Clone)/Images/Enter\nwait 1\nlook ClearPopup(Clone)"));
        // Switching tabs away and back does not show the clear window a second time.
        Assert.Contains("no active object", p.Do("click GameTab\nclick RoomTab\nwait 1\nlook ClearPopup(Clone)"));
    }

    [Fact]
    public void BackKeyClosesTheNewestWindowElseAsksToQuit()
    {
        using var p = new Player();
        p.Do(Player.ToLobby + "click StartBtn\nclick Info\nwait 1");
        Assert.Contains("no active object InfoPopup(Clone)", p.Do("key Escape\nwait 1\nlook InfoPopup(Clone)"));
        // With no window left open, Escape asks to quit instead.
        Assert.Contains("label \"게임을 종료할까요?\"", p.Do("key Escape\nwait 1\nlook BackBtn"));
        Assert.DoesNotContain("Images/window", p.Do("click BackBtn/BackBtn(Clone)/Images/Exit\nwait 1\nlook BackBtn"));
        Assert.Contains("label \"게임을 종료할까요?\"", p.Do("click StageSelect(Clone)/GameEnd\nwait 1\nlook BackBtn"));
        // Confirming the quit prompt prints ExitGame.
        Assert.Contains("ExitGame", p.Do("click BackBtn/BackBtn(Clone)/Images/Enter\nwait 1"));
    }
}
