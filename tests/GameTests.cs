/*
 * Drives the crane game end to end through Player, whose Do runs newline-separated commands such
 * as click, press, release, wait, look, touch, key, network and ads and returns the printed output
 * as one string. Assertions match that text: the [sound] and [ad] lines printed by the stub
 * speaker and ad service, look dumps giving an object's path, position, rotation and component
 * text, and labels. Saved returns a written file such as AccountFile.csv. Each test makes its own
 * Player in a using block and first runs Player.ToGame, either on a new Player or on one built by
 * Player.FromSave.
 */
using System.Text.RegularExpressions;
using Xunit;

public class GameTests
{
    [Fact]
    public void StageStartsWithDollsTextureMedalAndPlay()
    {
        using var p = new Player();
        string o = p.Do(Player.ToGame + "look");
        Assert.Contains("[sound] fx Sound_19", o);
        Assert.Contains("BG/Machine (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | material Crane_01_D _MainTex=Crane_Tex_1", o);
        Assert.Contains("Etc/Medal (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | sprite UI_ICON_LV_0", o);
        // Eight dolls named Doll_0_n or Doll_1_n, with n from 0 to 7, must appear; the trailing
        // space keeps child paths such as Doll_0_1/... from being counted.
        Assert.Equal(8, Regex.Matches(o, @"BG/Dolls/Doll_[01]_[0-7] ").Count);
        Assert.DoesNotContain("StartWall", o);
        Assert.Matches(@"TimeAttack .*\| bar 0.9", o);
        Assert.Contains("label \"0/3\"", o);
        Assert.Contains("Coin/Label (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | label \"20\"", o);
    }

    [Fact]
    public void PadMovesTheCraneWithinTheMachine()
    {
        using var p = new Player();
        p.Do(Player.ToGame);
        // One second pushing right (offset 100, 10) moves the sphere from x -3.80, its x in the
        // other tests before any move, to -1.25, and the Ver part follows to the same x.
        string o = p.Do("press UI Root/Controller/Control 100 10\nwait 1\nlook Controller/Control\nrelease UI Root/Controller/Control\nwait 1\nlook Crane");
        Assert.Contains("Control/right (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | sprite  colour (0.5, 0.5, 0.5)", o);
        Assert.Contains("Crane/Sphere (-1.25, 15.00, 3.40)", o);
        Assert.Contains("Crane/Ver (-1.25,", o);
        // Five seconds pushing down carry z from 3.40 to -3.40, with Hor following in z only; half
        // a second pushing left then leaves x at -2.55 and greys the left arrow.
        o = p.Do("press UI Root/Controller/Control 10 -100\nwait 5\nrelease UI Root/Controller/Control\npress UI Root/Controller/Control -100 -10\nwait 0.5\nlook Crane\nlook Control/left\nrelease UI Root/Controller/Control");
        Assert.Contains("Crane/Sphere (-2.55, 15.00, -3.40)", o);
        Assert.Contains("Crane/Hor (0.00, 0.00, -3.40)", o);
        Assert.Contains("colour (0.5, 0.5, 0.5)", o);
        // Two seconds pushing left end at x -3.80, while z stays at -3.40.
        Assert.Contains("Crane/Sphere (-3.80, 15.00, -3.40)", p.Do("press UI Root/Controller/Control -100 10\nwait 2\nlook Crane/Sphere"));
    }

    [Fact]
    public void MissesShowTheirResultAndSpendACoin()
    {
        using (var p = new Player())
        {
            p.Do(Player.ToGame);
            // After two seconds the claw, closed, is at y 11, four units below the sphere's height
            // of 15.
            string o = p.Do("click Down\nwait 2\nlook Crane/Sphere");
            Assert.Contains("[sound] fx Sound_17", o);
            Assert.Contains("Crane/Sphere/Claw (-3.80, 11.00, 3.40) rot (0.00, 0.00, 0.00) | isOpen=False", o);
            // The failure popup is up 6.5 s after Down; three seconds later the coin label reads
            // 19, one below the starting 20, and the last account row is 0,19.
            o = p.Do("wait 4.5\nlook ResultPopup(Clone)");
            Assert.Contains("LostDoll", o);
            Assert.Contains("| sprite UI_TXT_FAIL_KR", o);
            Assert.Contains("label \"19\"", p.Do("wait 3\nlook Info/Coin"));
            Assert.EndsWith("\n0,19", p.Saved("AccountFile.csv").TrimEnd());
            // A second miss in a row shows UI_TXT_FAIL_AGAIN_KR instead of UI_TXT_FAIL_KR.
            Assert.Contains("| sprite UI_TXT_FAIL_AGAIN_KR", p.Do("click Down\nwait 7\nlook ResultPopup(Clone)"));
        }
        using (var p = new Player())
        {
            p.Do(Player.ToGame + "press UI Root/Controller/Control 100 10\nwait 1\nrelease UI Root/Controller/Control");
            string d = p.Doll();
            // Touching Bone001 with the doll named by Doll() and letting go after 3.7 s gives
            // UI_TXT_FAIL_MIDWAY_KR.
            Assert.Contains("| sprite UI_TXT_FAIL_MIDWAY_KR", p.Do($"click Down\nwait 3\ntouch Bone001 {d}\nwait 3.7\nuntouch Bone001 {d}\nwait 0.2\nlook ResultPopup(Clone)"));
        }
    }

    [Fact]
    public void TimeLimitWarnsThenDropsTheCrane()
    {
        using var p = new Player();
        p.Do(Player.ToGame);
        // The waits add up: at 9 s the bar reads 0.5x; Sound_9 is not heard by 17 s but is by 17.6
        // s, and by 19.6 s Time limit is printed just before the drop sound Sound_17.
        string o = p.Do("wait 9\nlook TimeAttack");
        Assert.Matches(@"bar 0.5\d", o);
        Assert.DoesNotContain("Sound_9", p.Do("wait 8"));
        o = p.Do("wait 0.6");
        Assert.Contains("[sound] fx Sound_9", o);
        Assert.DoesNotContain("Time limit", o);
        o = p.Do("wait 2");
        Assert.Contains("Time limit\n[sound] fx Sound_17", o.Replace("\r", ""));
    }

    [Fact]
    public void SkillsSwingTheCraneOnlyWhileItWaits()
    {
        using var p = new Player();
        p.Do(Player.ToGame);
        // Storm prints Windmill before its sound and swings the sphere off (-3.80, 15.00, 3.40),
        // which it is back at within two seconds.
        string o = p.Do("click Skill_Storm\nwait 0.3\nlook Crane/Sphere\nlook TimeAttack");
        Assert.Contains("Windmill\n[sound] fx Sound_1", o.Replace("\r", ""));
        Assert.Contains("Crane/Sphere (-2.30, 13.00, 3.31)", o);
        Assert.Matches(@"bar 0.8\d", o);
        Assert.Contains("Crane/Sphere (-3.80, 15.00, 3.40)", p.Do("wait 2\nlook Crane/Sphere"));
        Assert.Matches(@"Crane/Sphere \(-3.80, 13.70, 0.\d\d\)", p.Do("click Skill_Move\nwait 0.5\nlook Crane/Sphere"));
        Assert.Contains("Crane/Sphere (-3.80, 15.00, 3.40)", p.Do("wait 3\nlook Crane/Sphere"));
        Assert.Matches(@"Crane/Sphere \(-[0-3].\d\d, 13.70, 3.40\)", p.Do("click Skill_Move_hor\nwait 0.2\nlook Crane/Sphere"));
        // Once Down has started the drop, neither skill prints its name, and only the sphere's y
        // changes.
        o = p.Do("wait 3\nclick Down\nclick Skill_Storm\nclick Skill_Move\nwait 0.5\nlook Crane/Sphere");
        Assert.DoesNotContain("Windmill", o);
        Assert.DoesNotContain("MoveSkill", o);
        Assert.Matches(@"Crane/Sphere \(-3.80, 13.\d\d, 3.40\)", o);
    }

    [Fact]
    public void CaughtDollsCountAndTheThirdOpensTheNextStage()
    {
        using var p = new Player();
        p.Do(Player.ToGame);
        // Per catch, the goal label goes 1/3, 2/3, 0/3, and the medal index i/3 stays 0 until the
        // third catch makes it 1, the only pass that also shows the stage notice.
        for (int i = 1; i <= 3; i++)
        {
            string o = p.Catch() + p.Do("look GetDollPos\nlook ResultPopup(Clone)\nlook Info/Goal\nlook Etc/Medal");
            Assert.Contains("[sound] fx Sound_11", o);
            Assert.Matches(@"GetDoll_\d (.*) \| sprite UI_DOLL_LV1_0[01]", o);
            Assert.Contains("Count (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00) | label \"X1\"", o);
            Assert.Contains("| sprite UI_TXT_SUCCESS_KR", o);
            Assert.Contains("label \"" + i % 3 + "/3\"", o);
            Assert.Contains("sprite UI_ICON_LV_" + (i / 3), o);
            o = p.Do("wait 3\nlook OpenNoticePopup(Clone)");
            Assert.Equal(i == 3, o.Contains("label \"스테이지 2이(가) 열렸습니다\""));
            p.Do("wait 2");
        }
        // After three catches from 20 coins the account row is 1,17 or 1,18, and the first two
        // DollFile.csv rows must count three dolls between them.
        Assert.Matches(@"\n1,1[78]\s*$", p.Saved("AccountFile.csv"));
        Match counts = Regex.Match(p.Saved("DollFile.csv"), @"\n0,(\d+),False\s+1,(\d+),False");
        Assert.Equal(3, int.Parse(counts.Groups[1].Value) + int.Parse(counts.Groups[2].Value));
    }

    [Fact]
    public void OlderStagesDollsCountButOpenNothingAndTheLastDollSounds()
    {
        // Of eight catches, only the eighth plays Sound_16 and none opens a notice; the medal
        // stays UI_ICON_LV_1 and the account row ends 1,12 or 1,13.
        using var p = Player.FromSave(1, 20);
        p.Do(Player.ToGame);
        for (int i = 1; i <= 8; i++)
        {
            string o = p.Catch();
            Assert.Equal(i == 8, o.Contains("[sound] fx Sound_16"));
            Assert.DoesNotContain("OpenNoticePopup", p.Do("wait 5\nlook"));
        }
        Assert.Contains("sprite UI_ICON_LV_1", p.Do("look Etc/Medal"));
        Assert.Matches(@"\n1,1[23]\s*$", p.Saved("AccountFile.csv"));
    }

    [Fact]
    public void OutOfCoinsOffersAnAdForTwentyCoins()
    {
        using (var p = Player.FromSave(0, 0))
        {
            // From FromSave(0, 0), entering plays Sound_18 and opens the ads popup; the bar reads
            // the same two seconds later, and Down plays no drop sound.
            Assert.Contains("[sound] fx Sound_18", p.Do(Player.ToGame));
            string o = p.Do("wait 1\nlook AdsPopup(Clone)\nlook TimeAttack");
            Assert.Contains("label \"코인이 없습니다\"", o);
            Assert.Contains("label \"광고 보기\"", o);
            string bar = Regex.Match(o, @"bar [\d.]+").Value;
            Assert.Contains(bar, p.Do("wait 2\nlook TimeAttack"));
            Assert.DoesNotContain("Sound_17", p.Do("click Down"));
            // With the network off, the ad button only opens a notice; with it on, the ad plays at
            // once, 20 coins are saved as 0,20 and the start image leaves the popup.
            Assert.Contains("label \"네트워크에 연결되지 않았습니다\"", p.Do("network off\nclick AdsStart/Ads\nwait 0.5\nlook OpenNoticePopup(Clone)"));
            o = p.Do("network on\nclick AdsStart/Ads\nwait 1\nlook AdsPopup(Clone)");
            Assert.Contains("[ad] rewardedVideo played", o);
            Assert.Contains("label \"코인 20개를 받았습니다\"", o);
            Assert.DoesNotContain("Images/AdsStart", o);
            Assert.EndsWith("\n0,20", p.Saved("AccountFile.csv").TrimEnd());
            Assert.Contains("[sound] fx Sound_17", p.Do("click AdsEnd/Enter\nwait 1\nclick Down"));
        }
        using (var p = Player.FromSave(0, 0))
        {
            p.Do(Player.ToGame);
            // With ads off, a notice opens and the lobby has not loaded after 3 s, but it has
            // after 5 more.
            string o = p.Do("ads off\nwait 1\nclick AdsStart/Ads\nwait 2\nlook OpenNoticePopup(Clone)");
            Assert.Contains("label \"지금은 광고가 없습니다\"", o);
            Assert.DoesNotContain("02.LobbyScene", o);
            Assert.Contains("02.LobbyScene loading is done", p.Do("wait 5"));
        }
        using (var p = Player.FromSave(0, 0))
            Assert.Contains("02.LobbyScene loading is done", p.Do(Player.ToGame + "wait 1\nclick AdsStart/Return\nwait 2.2"));
    }

    [Fact]
    public void TipPausesTheGameUntilClosed()
    {
        using var p = new Player();
        p.Do(Player.ToGame);
        // The tip is one of five texts; the bar keeps its value through 3 s while the tip is open
        // and changes once Enter closes it with Sound_4.
        string o = p.Do("click Help\nwait 1\nlook TipPopup(Clone)\nlook TimeAttack");
        Assert.Matches("label \"(집게는 20초|스킬을 쓰면|인형을 출구로|인형 3개를|인형을 20번)", o);
        string bar = Regex.Match(o, @"bar [\d.]+").Value;
        Assert.Contains(bar, p.Do("wait 3\nlook TimeAttack"));
        o = p.Do("click TipPopup(Clone)/Images/Enter\nwait 1\nlook TipPopup(Clone)\nlook TimeAttack");
        Assert.Contains("[sound] fx Sound_4", o);
        Assert.Contains("no active object", o);
        Assert.DoesNotContain(bar, o);
    }

    [Fact]
    public void LeavingAsksThenLoadsTheLobbyWithTheStageWindow()
    {
        using var p = new Player();
        p.Do(Player.ToGame);
        // Escape opens the back dialog, a second Escape closes it, and GameEnd opens it again.
        Assert.Contains("label \"로비로 돌아갈까요?\"", p.Do("key Escape\nwait 1\nlook BackBtn"));
        Assert.DoesNotContain("Images/window", p.Do("key Escape\nwait 1\nlook BackBtn"));
        Assert.Contains("label \"로비로 돌아갈까요?\"", p.Do("click GameEnd\nwait 1\nlook BackBtn"));
        // Confirming loads the lobby within 4 s, starts bgm Sound_0 and shows the stage window
        // with Stage_0's Start button.
        string o = p.Do("click BackBtn/BackBtn(Clone)/Images/Enter\nwait 4\nlook StageSelect(Clone)/GameTab/Windows");
        Assert.Contains("[sound] bgm Sound_0", o);
        Assert.Contains("Stage_0/Start ", o);
    }
}
