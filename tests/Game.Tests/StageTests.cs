/*
 * Drives stage mode through its screens: the menu path to the level list, picking a row, forcing a
 * match's final goal, and reading the settlement panel, its stars and the saved records.
 * OpenLevels has to run before Pick, and Pick before End, because each step relies on the screen
 * the previous one left open. End rewrites both scores just before one scripted goal, so every
 * result checked here comes from that single goal. A saved record reads -1 until a win on the
 * previous stage opens the stage, then 0 until stars are earned, and the star count follows the
 * winning margin.
 */
using System;
using Fight;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : GameTest
{
    /// <summary>
    /// Root of the settlement canvas; On, Stars and Click append their relative paths to it.
    /// </summary>
    const string UI = "/UIRoot/Top/StageSettlementUI/Canvas1/";
    const string Rows = "/UIRoot/Middle/LevelUI/Content";

    static FightManager FM => FightManager.Instance;

    /// <summary>
    /// The tests tell shown buttons and titles from hidden ones by whether the path under the
    /// settlement canvas resolves.
    /// </summary>
    static bool On(string path) => Find(UI + path) != null;

    /// <summary>
    /// Reads AdController's private play counter; the revive test uses it to see when a result
    /// counts as a finished play.
    /// </summary>
    static int Plays() => Field<int>(AdController.Instance, "_totalPlayCount");

    // Child 0 of the list is the row template.
    static Transform Row(int i) => Find(Rows).transform.GetChild(i);

    /// <summary>
    /// A missing child makes GetComponent run on null, so the test stops with a
    /// NullReferenceException instead of a failed assertion.
    /// </summary>
    static Image Img(Transform t, string path) => t.Find(path).GetComponent<Image>();

    // 'l' for a lit star, 'g' for a grey one.
    static string Stars()
    {
        string s = "";
        // Takes the sixth character of each sprite name from Star1 to Star3, so star_light gives
        // 'l' and two lit stars followed by a grey one read "llg".
        for (int i = 1; i <= 3; i++)
            s += Img(Find(UI + "Star").transform, "Star" + i).sprite.name[5];
        return s;
    }

    static void OpenLevels()
    {
        // The one-second waits around each click let each screen open before the next path is
        // clicked.
        Wait(1);
        Run("click /UIRoot/Bottom/WelcomeUI/PlayFree");
        Wait(1);
        Run("click /UIRoot/Middle/MenuUI/Center/Stage");
        Wait(1);
    }

    static void Pick(int row)
    {
        // Because child 0 is the template, the row index matches the stage number, so Pick(2)
        // starts level 1002.
        Row(row).Find("bg").GetComponent<Button>().onClick.Invoke();
        Wait(1);
    }

    // Plays the last goal of a match standing one short of s1 : s2, then the settlement shows.
    static void End(int s1, int s2)
    {
        // Steps at most 300 frames waiting for the Begin state; if it never comes, the scores are
        // written anyway.
        for (int i = 0; i < 300 && Field<EGameState>(FM, "_state") != EGameState.Begin; i++)
            EngineLoop.Step();
        // End(7, 3) sets One to 6 and leaves Two at 3, then One scores. End(7, 7) is not s1 > s2,
        // so Two is set to 6 and scores the equaliser.
        EPlayerIndex w = s1 > s2 ? EPlayerIndex.One : EPlayerIndex.Two;
        FM.GetPlayerData(EPlayerIndex.One).Score = s1 - (s1 > s2 ? 1 : 0);
        FM.GetPlayerData(EPlayerIndex.Two).Score = s2 - (s1 > s2 ? 0 : 1);
        FM.SetHitIndex(w);
        FM.Goal(w);
        // The extra tenth of a second past one second lets the settlement panel appear before the
        // caller reads it.
        Wait(1.1f);
    }

    static void Click(string button)
    {
        // The wait before the click matters, because a Back pressed the moment the settlement
        // opens is ignored, as the win test shows.
        Wait(1);
        Run("click " + UI + "layout/" + button);
        Wait(1);
    }

    [Fact]
    public void LevelSelectListsStagesBackLeadsHomeAndARowStartsItsStage()
    {
        OpenLevels();
        // One template plus five stage rows.
        Assert.Equal(6, Find(Rows).transform.childCount);
        Assert.Equal("5", Row(5).Find("LvName").GetComponent<Text>().text);
        // Stage 1 starts open but unpassed, and its first star is black because nothing has been
        // earned.
        Assert.Equal("level_unlock", Img(Row(1), "bg").sprite.name);
        Assert.Equal(Color.black, Img(Row(1), "Star1").color);
        Run("click /UIRoot/Bottom/BGUI/Back");
        Wait(1);
        Assert.True(Showing("MenuUI"));
        Assert.False(Showing("LevelUI"));
        Run("click /UIRoot/Middle/MenuUI/Center/Stage");
        Wait(1);
        string log = Output(() => Pick(2));
        Assert.Equal(EGameType.Stage, FM.GameType);
        Assert.Equal(1002u, FM.CurLevelID);
        Assert.True(Showing("FightUI"));
        Assert.False(Showing("LevelUI"));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<TableControl>());
        Assert.Contains("NewProgressionEvent Start 1002", log);
        Assert.Empty(Errors);
    }

    [Fact]
    public void WinShowsStarsSavesThemUnlocksTheNextAndBackOpensLevels()
    {
        OpenLevels();
        Pick(1);
        // The 7 : 3 win gives two stars: Star3 is still enabled but uses the grey sprite.
        string log = Output(() => End(7, 3));
        Assert.Contains("Complete 1001 3", log);
        Assert.Contains("TimeForWinTheStage", log);
        Assert.Equal("STAGE  1", Find(UI + "LevelID").GetComponent<Text>().text);
        Assert.Equal("7 : 3", Find(UI + "Score").GetComponent<Text>().text);
        // An immediate Back leaves the settlement open; the later Click, which waits first, goes
        // through.
        Run("click " + UI + "layout/Back");
        Assert.True(Showing("StageSettlementUI"));
        Wait(1);
        Assert.Equal("llg", Stars());
        Assert.True(Img(Find(UI + "Star").transform, "Star3").enabled);
        Assert.True(On("layout/Next") && On("SucceedTitle"));
        Assert.False(On("layout/NewLife") || On("FailedTitle"));
        // The settlement shows at most three achievement rows, each one taken from the current
        // fight list.
        int rows = Math.Min(3, AchieveManager.Instance.CurFightShowList.Count);
        for (int i = 1; i <= 3; i++)
            Assert.Equal(i <= rows, On("AchieveObj/AchieveItem" + i));
        // The win saves two stars for 1001 and moves 1002 from -1 to 0.
        Assert.Equal(2, LocalRecord.Level_GetScore(1001));
        Assert.Equal(0, LocalRecord.Level_GetScore(1002));
        Click("Back");
        Assert.True(Showing("LevelUI"));
        Assert.False(Showing("MenuUI") || Showing("StageSettlementUI"));
        // When the list reopens, row 1 uses the passed sprite and shows two white stars and one
        // black star.
        Assert.Equal("level_pass", Img(Row(1), "bg").sprite.name);
        Assert.Equal(Color.white, Img(Row(1), "Star2").color);
        Assert.Equal(Color.black, Img(Row(1), "Star3").color);
        Assert.Empty(Errors);
    }

    [Fact]
    public void CloseLossOffersAReviveThatTakesBackTheLastGoalOnce()
    {
        OpenLevels();
        Pick(1);
        // Losing 5 : 7 is a margin of two, so the revive button is offered and its countdown
        // slider starts almost full.
        Assert.Contains("Fail 1001 5", Output(() => End(5, 7)));
        Assert.True(On("FailedTitle") && On("layout/NewLife"));
        Assert.InRange(Find(UI + "layout/NewLife/CountDown").GetComponent<Slider>().value, 0.9f, 1f);
        string log = Output(() => Run("click " + UI + "layout/NewLife"));
        Assert.Contains("incentivized", log);
        Wait(1);
        Assert.False(Showing("StageSettlementUI"));
        // The revive removes only the opponent's last goal, so the score goes from 5 : 7 back to 5
        // : 6.
        Assert.Equal(5, FM.GetPlayerData(EPlayerIndex.One).Score);
        Assert.Equal(6, FM.GetPlayerData(EPlayerIndex.Two).Score);
        // Losing again by the same margin gives no second revive in the same match.
        End(5, 7);
        Assert.True(Showing("StageSettlementUI"));
        Assert.False(On("layout/NewLife"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void TieLosesStarsKeepTheBestRecordAndTheLastStageHasNoNext()
    {
        OpenLevels();
        Pick(4);
        // Two scores last and the match ends 7 : 7, a tie that gives no stars, no Next, no revive
        // and leaves 1005 at -1.
        End(7, 7);
        Assert.True(On("FailedTitle"));
        Assert.False(On("Star") || On("layout/Next") || On("layout/NewLife"));
        Assert.Equal(-1, LocalRecord.Level_GetScore(1005));
        Click("Again");
        // Margins seen here: 7 : 5 gives one star, 7 : 2 three and 7 : 4 two.
        End(7, 5);
        Wait(1);
        Assert.Equal("lgg", Stars());
        Assert.Equal(1, LocalRecord.Level_GetScore(1004));
        Assert.Equal(0, LocalRecord.Level_GetScore(1005));
        Click("Again");
        End(7, 2);
        Wait(1);
        Assert.Equal("lll", Stars());
        Click("Again");
        End(7, 4);
        Wait(1);
        Assert.Equal("llg", Stars());
        // The record keeps the best result, three stars, even after a later two-star win.
        Assert.Equal(3, LocalRecord.Level_GetScore(1004));
        Click("Next");
        Assert.Equal(1005u, FM.CurLevelID);
        Assert.False(Showing("StageSettlementUI"));
        End(7, 0);
        // 1005 is the last stage, so there is no Next button and 1006 stays at -1.
        Assert.False(On("layout/Next"));
        Assert.Equal(3, LocalRecord.Level_GetScore(1005));
        Assert.Equal(-1, LocalRecord.Level_GetScore(1006));
        Assert.Empty(Errors);
    }

    [Fact]
    public void ReviveNeedsAMarginOfTwoEndsWithItsCountdownAndIsNotKeptAfterQuit()
    {
        OpenLevels();
        Pick(1);
        // Losing by three offers no revive and counts the play at once.
        End(4, 7);
        Assert.False(On("layout/NewLife"));
        Assert.Equal(1, Plays());
        Click("Again");
        // Losing by one offers a revive, and the play is not counted while the offer is open.
        End(6, 7);
        Assert.True(On("layout/NewLife"));
        Assert.Equal(1, Plays());
        // When the countdown runs out, the offer goes away, the settlement stays open and the play
        // count rises to 2.
        Wait(30);
        Assert.False(On("layout/NewLife"));
        Assert.True(Showing("StageSettlementUI"));
        Assert.Equal(2, Plays());
        Click("Again");
        End(5, 7);
        // Going back to the level list from a loss with no revive taken also counts a play.
        Click("Back");
        Assert.Equal(3, Plays());
        Assert.True(Showing("LevelUI"));
        Pick(1);
        End(5, 7);
        // Using a revive and then quitting from pause does not carry it over: picking the stage
        // again and losing offers a revive again.
        Click("NewLife");
        Run("click /UIRoot/Bottom/FightUI/Pause");
        Run("click /UIRoot/Top/PauseUI/Quit");
        Wait(1);
        Pick(1);
        End(5, 7);
        Assert.True(On("layout/NewLife"));
        Assert.Empty(Errors);
    }
}
