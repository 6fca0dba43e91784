/*
 * Drives whole matches through the game's UI and engine loop, then checks scores, effects, saved
 * options, achievements and log output. Enter clicks from the welcome screen into a round, so
 * tests that call it must start on that screen. HitAndScore moves the ball onto Player1's paddle
 * and then into a goal, and Score and Progress read back the on-screen score and achievement
 * counters. Most tests end by asserting Errors is empty, so any error logged during the scenario
 * fails them.
 */
using System;
using System.Collections.Generic;
using Achievement;
using Fight;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
    static FightManager FM { get { return FightManager.Instance; } }

    /// <summary>
    /// Player1 is the bottom paddle (it starts at y -3.2) and Player2 the top one that the computer
    /// drives in single play.
    /// </summary>
    static GameObject P(int i) { return Find("/FightRoot/Player" + i); }

    /// <summary>
    /// Whether the computer steers Player2; it is on after a difficulty is chosen and off in Multi.
    /// </summary>
    static PlayerAI AI { get { return P(2).GetComponent<PlayerAI>(); } }

    /// <summary>
    /// Effect objects live under the spawned table, and the first test shows the table is gone once
    /// the menu returns.
    /// </summary>
    static GameObject Table(string path) { return Find("/Table1(Clone)").transform.Find(path).gameObject; }

    // From the start screen into a playing round: a difficulty through DifficultyUI, or "Multi".
    static void Enter(string mode)
    {
        Run("click /UIRoot/Bottom/WelcomeUI/PlayFree");
        Wait(1);
        // "Multi" skips DifficultyUI; any other value is used as the name of a DifficultyUI
        // button, such as "Easy" or "Normal".
        if (mode == "Multi")
        {
            Run("click /UIRoot/Middle/MenuUI/Center/MultiPlay");
        }
        else
        {
            Run("click /UIRoot/Middle/MenuUI/Center/SinglePlay");
            Wait(1);
            Run("click /UIRoot/Middle/DifficultyUI/" + mode);
        }
        // The last wait lets the fight screen open before the caller's first step.
        Wait(1.6f);
    }

    static string Score()
    {
        // Player one's score comes first, so the first goal into the top goal reads "1-0".
        return Find("/UIRoot/Bottom/FightUI/Score1").GetComponent<Text>().text + "-" + Find("/UIRoot/Bottom/FightUI/Score2").GetComponent<Text>().text;
    }

    // Through the physics stand-in: the ball meets Player1's paddle, then lands in the goal at goalY.
    static void HitAndScore(float goalY)
    {
        // 0.75 above the paddle's centre overlaps the paddle, so the next physics step records
        // player one as the hitter.
        FM.Ball.position = P(1).GetComponent<Rigidbody2D>().position + new Vector2(0f, 0.75f);
        Wait(0.05f);
        // A goalY of 5.75 scores for player one and -5.75 for player two; 0 only records the hit,
        // as in the wall test.
        FM.Ball.position = new Vector2(0f, goalY);
        Wait(0.05f);
    }

    static int Progress(EAchievementType type)
    {
        return AchieveManager.Instance.AchieveList.Find(a => a.Data.mType == type).Progress;
    }

    [Fact]
    public void ComputerWinsSevenNilWithoutATouchThenTheMenuReturns()
    {
        // The skin is saved before entering so the spawned ball can be checked against it.
        SkinManager.Instance.SaveBallSkin("qiu2");
        // The flags latch: an effect that was active on any stepped frame counts, even if it has
        // turned off by the end.
        bool goalShown = false, winShown = false;
        string output = Output(() =>
        {
            Enter("Easy");
            Assert.Equal(101u, FM.CurLevelID);
            Assert.Equal("qiu2", Find("/FightRoot/ball").GetComponent<SpriteRenderer>().sprite.name);
            Assert.True(AI.enabled);
            GameObject goalFx = Table("GoalEffect/Bottom"), winFx = Table("WinEffect/Two");
            // Steps at most 3600 frames and stops as soon as FightUI closes, which happens once
            // the match is over.
            for (int i = 0; i < 60 * 60 && UIManager.Instance.IsTheUIShowing("FightUI"); i++)
            {
                EngineLoop.Step();
                goalShown |= goalFx.activeSelf;
                winShown |= winFx.activeSelf;
            }
        });
        Assert.Equal(0, FM.GetPlayerData(EPlayerIndex.One).Score);
        Assert.Equal(7, FM.GetPlayerData(EPlayerIndex.Two).Score);
        Assert.True(goalShown && winShown);
        // Eight pieces means seven vibrate lines, the same count as the computer's seven goals.
        Assert.Equal(8, output.Split("Handheld: vibrate").Length);
        // One finished match adds one to the ad controller's play count.
        Assert.Equal(1, Field<int>(AdController.Instance, "_totalPlayCount"));
        Assert.True(UIManager.Instance.IsTheUIShowing("MenuUI"));
        Assert.Null(Find("/Table1(Clone)"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void TwoPlayersEachSteerFromTheirOwnHalfInsideTheBorder()
    {
        Enter("Multi");
        Assert.Equal(EGameType.Multi, FM.GameType);
        Assert.Equal(101u, FM.CurLevelID);
        Assert.False(AI.enabled);
        // This screen point lies in the top half, so only Player2 follows it while Player1 stays
        // at its start.
        Run("touch 600 1100");
        Wait(0.5f);
        Assert.Equal(new Vector3(1.875f, 3.594f), P(2).transform.position, new Near());
        Assert.Equal(new Vector3(0f, -3.2f), P(1).transform.position, new Near());
        // The bottom-left corner drives Player1 toward (-2.81, -5).
        Run("touch 0 0");
        Wait(0.5f);
        Run("release");
        // (-2.81, -5) is held inside the border, less the paddle's radius.
        Assert.Equal(new Vector3(-2.5f, -4.5f), P(1).transform.position, new Near());
        // Player2 keeps the position it had, since the second touch fell in Player1's half.
        Assert.Equal(new Vector3(1.875f, 3.594f), P(2).transform.position, new Near());
        Assert.Empty(Errors);
    }

    [Fact]
    public void PauseStopsTheMatchUntilContinueAndItsOptionsAreKept()
    {
        Enter("Easy");
        Run("click /UIRoot/Bottom/FightUI/Pause");
        // A time scale of 0 freezes the match, which the unchanged Player2 position after a
        // one-second wait confirms.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UIManager.Instance.IsTheUIShowing("PauseUI"));
        Vector3 ai = P(2).transform.position;
        Wait(1);
        Assert.Equal(ai, P(2).transform.position);
        // Each click turns one option off; the NoShake overlay shows that shaking is off.
        Run("click /UIRoot/Top/PauseUI/Particle");
        Run("click /UIRoot/Top/PauseUI/Sound");
        Run("click /UIRoot/Top/PauseUI/Shake");
        Assert.True(Find("/UIRoot/Top/PauseUI/Shake/NoShake").GetComponent<Image>().enabled);
        Assert.False(ShakePhone.Instance.NeedParticle || ShakePhone.Instance.NeedShake);
        Assert.True(SoundManager.Instance.IsMute());
        // Escape opens QuitGameUI over the pause screen, while Continue on PauseUI still resumes
        // at time scale 1.
        Run("key Escape");
        Assert.True(UIManager.Instance.IsTheUIShowing("QuitGameUI"));
        Run("click /UIRoot/Top/PauseUI/Continue");
        Assert.Equal(1f, Time.timeScale);
        Wait(0.6f);
        Assert.False(UIManager.Instance.IsTheUIShowing("PauseUI"));
        // Player2 moves again once time runs.
        Assert.NotEqual(ai, P(2).transform.position);
        // Particles and vibration off: a goal plays neither.
        string output = Output(() => HitAndScore(5.75f));
        Assert.Equal("1-0", Score());
        Assert.False(Table("GoalEffect/Top").activeSelf);
        Assert.DoesNotContain("vibrate", output);
        Run("click /UIRoot/Bottom/FightUI/Pause");
        Run("click /UIRoot/Top/PauseUI/Quit");
        Wait(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(UIManager.Instance.IsTheUIShowing("MenuUI"));
        Assert.False(UIManager.Instance.IsTheUIShowing("FightUI"));
        // Leaving through the pause screen counts as a quit in the ad controller.
        Assert.Equal(1, Field<int>(AdController.Instance, "_quitPlayerself"));
        // After a quit and reboot the three options are still off, so they were saved.
        Application.Quit();
        Reboot();
        Assert.False(ShakePhone.Instance.NeedParticle || ShakePhone.Instance.NeedShake);
        Assert.True(SoundManager.Instance.IsMute());
        Assert.Empty(Errors);
    }

    [Fact]
    public void AWinOverTheComputerFeedsAchievementsAndAnalytics()
    {
        var log = new List<string>();
        // Collects every log message so the analytics event can be found after the match.
        Application.LogCallback onLog = (m, s, t) => log.Add(m);
        Application.logMessageReceived += onLog;
        Enter("Normal");
        LevelData level = ConfigManager.Instance.LevelData.GetData(102);
        for (int goal = 1; goal <= 7; goal++)
        {
            HitAndScore(5.75f);
            // Two seconds let the next round begin before the next goal is forced.
            Wait(2f);
            if (goal == 3)
            {
                // The computer speeds up with player one's score: half its increase at 3.
                Assert.Equal(level.AISpeed + level.AIIncrease / 2f, P(2).GetComponent<PlayerControl>().MaxSpeed, 3);
            }
        }
        // Unsubscribes so later tests do not write into this list.
        Application.logMessageReceived -= onLog;
        Assert.Contains("GameAnalytics: NewDesignEvent Game:DifficultyMode:Normal", log);
        // One win on Normal advances DefeatAI2 but not DefeatAI1; each of the seven goals also
        // counts as a hit.
        Assert.Equal(1, Progress(EAchievementType.DefeatAI2));
        Assert.Equal(0, Progress(EAchievementType.DefeatAI1));
        Assert.Equal(1, Progress(EAchievementType.WinCount));
        Assert.Equal(1, Progress(EAchievementType.FirstBlood));
        Assert.Equal(7, Progress(EAchievementType.GoalCount));
        Assert.Equal(7, Progress(EAchievementType.HitCount));
        Assert.Equal(7, Progress(EAchievementType.GoalMaster));
        Assert.Empty(Errors);
    }

    [Fact]
    public void GoalsCountOnlyInPlayAndTheFirstToSevenWins()
    {
        Enter("Multi");
        HitAndScore(5.75f);
        Assert.Equal("1-0", Score());
        // Player one's goal lights the top goal effect.
        Assert.True(Table("GoalEffect/Top").activeSelf);
        // A second goal before the new round, and one while it is prepared, count nothing.
        HitAndScore(-5.75f);
        Wait(1f);
        // One second later the round is reset: the ball is at the centre, Player2 is back at (0,
        // 3.2) and no last hitter is held.
        Assert.Equal(Vector3.zero, (Vector3)FM.Ball.position);
        Assert.Equal(new Vector3(0f, 3.2f), P(2).transform.position, new Near());
        Assert.Equal(EPlayerIndex.None, FM.LastHitBallPlayer);
        HitAndScore(-5.75f);
        Assert.Equal("1-0", Score());
        // This wait lets the reset round reach play before the goals that count.
        Wait(1f);
        // Seven player-two goals take the score from 1-0 to 1-7 and end the match, because the
        // first to seven wins.
        for (int goal = 1; goal <= 7; goal++)
        {
            HitAndScore(-5.75f);
            Wait(2f);
        }
        Assert.Equal("1-7", Score());
        // Only the winner's effect shows, and one second later the menu returns.
        Assert.True(Table("WinEffect/Two").activeSelf);
        Assert.False(Table("WinEffect/One").activeSelf);
        Wait(1f);
        Assert.True(UIManager.Instance.IsTheUIShowing("MenuUI"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void WallsSpeedTheBallUpPaddlesRecordTheHitterAndAComputerPaddleTakesNoTouch()
    {
        Enter("Easy");
        var hits = new List<EPlayerIndex>();
        // Removing hits.Add later works because delegates from the same method and target compare
        // equal.
        FM.AddPlayerHitCallback(hits.Add);
        // At x 2.6 moving right at 5, the ball meets the right wall in one 0.05 s wait and comes
        // back faster, at between 5.3 and 5.5.
        FM.Ball.position = new Vector2(2.6f, 0f);
        FM.Ball.velocity = new Vector2(5f, 0f);
        Wait(0.05f);
        Assert.InRange(-FM.Ball.velocity.x, 5.3f, 5.5f);
        // A goalY of 0 makes only the paddle hit, so exactly one hit by player one is recorded.
        HitAndScore(0f);
        Assert.Equal(new[] { EPlayerIndex.One }, hits);
        Assert.Equal(EPlayerIndex.One, FM.LastHitBallPlayer);
        FM.DelPlayerHitCallback(hits.Add);
        // With the AI off, a touch in the top half still leaves Player2's TargetPos unchanged: the
        // computer's paddle takes no touch input.
        AI.enabled = false;
        Vector2 target = P(2).GetComponent<PlayerControl>().TargetPos;
        Run("touch 600 1100");
        Wait(0.5f);
        Assert.Equal(target, P(2).GetComponent<PlayerControl>().TargetPos);
    }

    [Fact]
    public void FightCommonRules()
    {
        Assert.True(FightCommon.IsBall("ball"));
        Assert.False(FightCommon.IsBall("Player1"));
        Assert.True(FightCommon.IsSingleOrStage(EGameType.Single) && FightCommon.IsSingleOrStage(EGameType.Stage));
        Assert.False(FightCommon.IsSingleOrStage(EGameType.Multi));
        // The level number is read from the stage ID: 1005 gives 5.
        Assert.Equal(5u, FightCommon.GetLevelNum(1005));
        // With 7 as the first argument, second arguments 0 and 2 give three stars, 3 and 4 give
        // two, and 5 and 6 give one.
        Assert.Equal(new[] { 3, 3, 2, 2, 1, 1 }, Array.ConvertAll(new[] { 0, 2, 3, 4, 5, 6 }, o => FightCommon.GetStarByScore(7, o)));
        // On a fresh state only the first stage is unlocked.
        Assert.True(FightCommon.IsLevelUnlock(1001));
        Assert.False(FightCommon.IsLevelUnlock(1002));
    }

    class Near : IEqualityComparer<Vector3>
    {
        /// <summary>
        /// Positions match within 0.01 units, which absorbs rounding in paddle movement.
        /// </summary>
        public bool Equals(Vector3 a, Vector3 b) { return (a - b).magnitude < 0.01f; }
        /// <summary>
        /// A constant hash keeps hashing consistent with the tolerant Equals, since near vectors
        /// must hash alike.
        /// </summary>
        public int GetHashCode(Vector3 v) { return 0; }
    }
}
