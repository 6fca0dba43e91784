/*
 * Covers fight props: spawning from level data, the cap on timed props and eviction of the oldest,
 * pooling by type, effect commands and their undo, teleport gates, and in-match achievement
 * pop-ups. Every helper works through FightManager's PropContainer. Stage starts a real stage
 * fight with the computer idle, while Level builds LevelData that tests hand straight to
 * PC.Initialize. Until steps the engine one frame at a time until a condition holds or 12 s pass,
 * and Score forces a goal through the fight's state. BallAt sets position and velocity together so
 * no earlier motion carries into a prop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fight;
using Fight.Props;
using UnityEngine;
using Xunit;

public class PropTests : GameTest
{
    static FightManager FM { get { return FightManager.Instance; } }
    static PropContainer PC { get { return FightManager.Instance.PropContainer; } }
    static Rigidbody2D Ball { get { return FightManager.Instance.Ball; } }
    static Transform Props { get { return Find("/FightRoot/Props").transform; } }

    // A stage with the computer idle and the ball parked in a corner, out of the props' reach.
    static void Stage(uint id)
    {
        // Game type and level are set before the state change, so the fight builds that stage.
        FM.SetGameType(EGameType.Stage);
        FM.CurLevelID = id;
        Main.Instance.ChangeState("FightState");
        // The computer is switched off so its paddle does not touch the ball or props.
        Find("/FightRoot/Player2").GetComponent<PlayerAI>().enabled = false;
        BallAt(new Vector2(2.6f, -4.5f), Vector2.zero);
    }

    static void BallAt(Vector2 pos, Vector2 velocity)
    {
        Ball.position = pos;
        Ball.velocity = velocity;
    }

    static LevelData Level(uint[] forever, uint[] timed, int max)
    {
        // Forever props stay for the whole fight; timed ones come and go, with at most max of them
        // at once.
        return new LevelData { ForeverPropIDs = forever.ToList(), TerminablePropIDs = timed.ToList(), MaxTerminablePropCount = max };
    }

    static List<PropBase> Timed()
    {
        // Keeps PropList order, so index 0 is the oldest timed prop.
        return PC.PropList.Where(p => !p.IsForever).ToList();
    }

    static void Until(Func<bool> done, float seconds = 12f)
    {
        // Each step counts as 1/60 s; the assert fails the test once the time limit passes without
        // the condition holding.
        for (float t = 0; !done(); t += 1 / 60f)
        {
            Assert.True(t < seconds, "timed out");
            EngineLoop.Step();
        }
    }

    // As the goal does: waits for play, a hit by hitter, then the ball into the top goal (player one scores).
    static void Score(EPlayerIndex hitter)
    {
        // Waits for play, credits the hit, then sends the ball up at 5 from y 5.2 into the top
        // goal and waits until the state leaves Begin, that is, until the goal is taken.
        Until(() => Field<EGameState>(FM, "_state") == EGameState.Begin);
        FM.SetHitIndex(hitter);
        BallAt(new Vector2(0, 5.2f), new Vector2(0, 5));
        Until(() => Field<EGameState>(FM, "_state") != EGameState.Begin);
    }

    static bool Shown(string path)
    {
        return Find(path) != null;
    }

    [Fact]
    public void StagePropsAppearFreezeTheComputerAndFightUITimesIt()
    {
        // Stage 1003 starts with the gate group as its only prop; ScaleChanger and PlayerFreezing
        // appear by 10.5 s.
        Stage(1003);
        Assert.True(Shown("/FightRoot/Props/TransGateGroup(Clone)"));
        Assert.Single(PC.PropList);
        Wait(10.5f);
        Assert.True(Shown("/FightRoot/Props/ScaleChanger(Clone)"));
        Transform freezing = Props.Find("PlayerFreezing(Clone)");
        Assert.True(freezing.gameObject.activeSelf);

        PlayerControl p2 = FM.GetPlayerData(EPlayerIndex.Two).pControl;
        // With player one credited with the hit, the freeze lands on player two.
        FM.SetHitIndex(EPlayerIndex.One);
        BallAt(freezing.position, Vector2.zero);
        Wait(0.2f);
        // The frozen player is shown in FightUI's second timer only, and the freeze prop is used
        // up.
        Assert.Equal(EPlayerBlockState.Freezing, p2.PlayerBlockState);
        Assert.True(PC.IsPlayer2Freezing());
        Assert.True(Shown("/UIRoot/Bottom/FightUI/Timer2/Root"));
        Assert.False(Shown("/UIRoot/Bottom/FightUI/Timer1/Root"));
        Assert.False(freezing.gameObject.activeSelf);

        // Two seconds later the freeze has ended and its timer is gone.
        Wait(2f);
        Assert.Equal(EPlayerBlockState.None, p2.PlayerBlockState);
        Assert.False(PC.IsPlayer2Freezing());
        Assert.False(Shown("/UIRoot/Bottom/FightUI/Timer2/Root"));

        // The forever gates send the ball across once and stay.
        Transform gate1 = Props.Find("TransGateGroup(Clone)/Gate1"), gate2 = Props.Find("TransGateGroup(Clone)/Gate2");
        BallAt(gate1.position, Vector2.zero);
        Wait(0.5f);
        Assert.Equal((Vector2)gate2.position, Ball.position);
        Assert.True(gate1.gameObject.activeInHierarchy);
        Assert.Empty(PC.PropCommands);
        Assert.Empty(Errors);
    }

    [Fact]
    public void TimedPropsKeepTheCapEvictTheOldestAndArePooledByType()
    {
        // ID 4 is a forever prop (the Obstacle); three timed props of ID 1 are allowed, but at
        // most 2 at once.
        PC.Initialize(Level(new uint[] { 4 }, new uint[] { 1, 1, 1 }, 2));
        PropBase obstacle = PC.PropList[0];
        Assert.True(obstacle.IsForever);
        Until(() => Timed().Count == 2);
        PropBase oldest = Timed()[0];
        int second = Timed()[1].ID;
        // When a third timed prop comes, the oldest is evicted and the same object returns at the
        // end of the list.
        Until(() => Timed().Count == 2 && Timed()[1].ID != second);
        Assert.Equal(second, Timed()[0].ID);
        Assert.Same(oldest, Timed()[1]);
        // Over 900 more frames the cap of 2 always holds.
        for (int i = 0; i < 900; i++)
        {
            EngineLoop.Step();
            Assert.True(Timed().Count <= 2);
        }
        // Three children (the obstacle and two timed props) show that evicted props are reused,
        // not created again.
        Assert.Equal(3, Props.childCount);
        Assert.True(obstacle.gameObject.activeSelf);

        // As a fight's exit does; the cleared props wait in the pool for their own kind only.
        PC.Clear(true);
        PC.Uninitialize();
        Wait(0.2f);
        // After the clear the obstacle is no longer found under Props.
        Assert.Null(Find("/FightRoot/Props/Obstacle(Clone)"));
        PC.Initialize(Level(new uint[] { 3, 4 }, new uint[0], 0));
        // Four children: the new ScaleChanger is created while the pooled timed props stay unused,
        // and the obstacle is taken back from the pool.
        Assert.Equal(4, Props.childCount);
        Assert.Equal(EPropType.ScaleChanger, PC.PropList[0].PropType);
        Assert.Same(obstacle, PC.PropList[1]);
        Assert.True(obstacle.gameObject.activeSelf);
    }

    [Fact]
    public void PropLifeTimeEndsATimedProp()
    {
        // A single timed prop of ID 4 is still there at 9.9 s and gone by 10.2 s.
        PC.Initialize(Level(new uint[0], new uint[] { 4 }, 2));
        Until(() => Timed().Count == 1);
        PropBase p = Timed()[0];
        Wait(9.9f);
        Assert.Contains(p, Timed());
        Wait(0.3f);
        Assert.False(p.gameObject.activeSelf);

        // A timer whose callback removes two others leaves the frame's pass and later timers running.
        int fired = 0;
        FightUpdater.OnScheduler a = () => fired++, b = () => fired++;
        // Both 0.5 s timers fire in the same frame in the order added: the first adds 10, and the
        // second removes a and b before they reach 1 s, so fired ends at 10.
        PC.Updater.AddTimer(0.5f, false, () => fired += 10);
        PC.Updater.AddTimer(1f, false, a);
        PC.Updater.AddTimer(1f, false, b);
        PC.Updater.AddTimer(0.5f, false, () => { PC.Updater.RemoveTimer(a); PC.Updater.RemoveTimer(b); });
        Wait(1.5f);
        Assert.Equal(10, fired);
        Assert.Empty(Errors);
    }

    [Fact]
    public void EachPropHandsItsEffectToItsTargetAndEndsAndTheObstacleBounces()
    {
        // Five forever props are laid out in a row from x -2.6 to 2.6, 1.3 apart; the last, ID 4,
        // is the obstacle.
        PC.Initialize(Level(new uint[] { 1, 3, 6, 7, 4 }, new uint[0], 0));
        List<PropBase> props = PC.PropList.ToList();
        for (int i = 0; i < 5; i++)
            props[i].transform.position = new Vector3(-2.6f + 1.3f * i, 0, 0);
        // With player two as hitter, the hit-speed effect goes to Player2 and the paddle shrink
        // goes to Player1.
        FM.SetHitIndex(EPlayerIndex.Two);
        for (int i = 0; i < 4; i++)
        {
            BallAt(props[i].transform.position, Vector2.zero);
            Wait(0.2f);
            Assert.False(props[i].gameObject.activeSelf);
        }
        // Each touched prop leaves one command, in the order touched, with its type and target.
        Assert.Equal(new[] { "Accelerator Ball", "ScaleChanger Ball", "PlayerHitBallSpeed Player2", "PlayerScaleChanger Player1" },
            PC.PropCommands.Select(c => c.PropType + " " + c.EffectTarget));
        Assert.Equal(1.5f, Ball.transform.localScale.x);
        Assert.Equal(0.6f, FM.GetPlayerData(EPlayerIndex.One).pControl.transform.localScale.x, 4);

        // Moving up from below the obstacle at x 2.6, the ball bounces back down and the obstacle
        // stays.
        BallAt(new Vector2(2.6f, -1.5f), new Vector2(0, 3));
        Wait(0.5f);
        Assert.True(Ball.velocity.y < 0);
        Assert.True(props[4].gameObject.activeSelf);
    }

    [Fact]
    public void CommandsUndoExactlyWhatTheyDidAndTheSameKindReplaces()
    {
        BallControl bc = Ball.GetComponent<BallControl>();
        PlayerControl p1 = FM.GetPlayerData(EPlayerIndex.One).pControl, p2 = FM.GetPlayerData(EPlayerIndex.Two).pControl;
        Ball.velocity = new Vector2(0, 2);
        // Factor 1.5 turns a velocity of (0, 2) into (0, 3), and Clear restores (0, 2).
        var acc = new AcceleratorCommand(bc, 1.5f, 2);
        PC.AddCommand(acc);
        Assert.Equal(new Vector2(0, 3), Ball.velocity);
        acc.Clear();
        Assert.Equal(new Vector2(0, 2), Ball.velocity);

        var scale = new ScaleChangeCommand(bc, 1.5f, 2);
        PC.AddCommand(scale);
        Assert.Equal(1.5f, Ball.transform.localScale.x);
        scale.Clear();
        Assert.Equal(1f, Ball.transform.localScale.x);

        // The factor 2 applies only while player one is the hitter: (0, 2) becomes (0, 4), a
        // player-two hit restores (0, 2), and after Clear a player-one hit changes nothing.
        var hit = new HitBallSpeedCommand(EPlayerIndex.One, bc, 2f, 5);
        PC.AddCommand(hit);
        Assert.Equal(new Vector2(0, 2), Ball.velocity);
        FM.SetHitIndex(EPlayerIndex.One);
        Assert.Equal(new Vector2(0, 4), Ball.velocity);
        FM.SetHitIndex(EPlayerIndex.Two);
        Assert.Equal(new Vector2(0, 2), Ball.velocity);
        hit.Clear();
        FM.SetHitIndex(EPlayerIndex.One);
        Assert.Equal(new Vector2(0, 2), Ball.velocity);

        // A shrunk computer is no frozen one; a second freeze of the same player replaces the first.
        var shrink = new PlayerScaleChangeCommand(p2, 5, 0.6f);
        PC.AddCommand(shrink);
        Assert.Equal(0.6f, p2.transform.localScale.x, 4);
        Assert.False(PC.IsPlayer2Freezing());
        var freeze = new PlayerFreezingCommand(p2, 5);
        PC.AddCommand(freeze);
        PC.AddCommand(new PlayerFreezingCommand(p1, 5));
        var again = new PlayerFreezingCommand(p2, 5);
        PC.AddCommand(again);
        // Three commands remain (the shrink, player one's freeze and the second freeze), because
        // the first freeze of player two was replaced.
        Assert.Equal(3, PC.PropCommands.Count);
        Assert.DoesNotContain(freeze, PC.PropCommands);
        Assert.Equal(EPlayerBlockState.Freezing, p2.PlayerBlockState);
        Assert.True(PC.IsPlayer2Freezing());
        // ClearCommand undoes every command: both players unfrozen and Player2 at scale 1.
        PC.ClearCommand();
        Assert.Empty(PC.PropCommands);
        Assert.Equal(EPlayerBlockState.None, p1.PlayerBlockState);
        Assert.Equal(EPlayerBlockState.None, p2.PlayerBlockState);
        Assert.Equal(1f, p2.transform.localScale.x);
    }

    [Fact]
    public void TransGateSendsTheBallOnceAndATimedGroupEnds()
    {
        // One timed gate group (ID 5) with a cap of 1.
        PC.Initialize(Level(new uint[0], new uint[] { 5 }, 1));
        Transform group = null;
        // The second time round the pooled group is reused.
        for (int i = 0; i < 2; i++)
        {
            Until(() => Timed().Count == 1);
            Assert.True(group == null || group == Timed()[0].transform);
            group = Timed()[0].transform;
            Transform gate2 = group.Find("Gate2");
            BallAt(new Vector2(2.6f, -4.5f), Vector2.zero);
            Wait(0.2f);
            // With the ball parked away, Gate2 is fully opaque.
            Assert.Equal(1f, gate2.GetComponent<SpriteRenderer>().color.a);
            // A small push into Gate1 moves the ball to Gate2 once; the group then shuts off
            // without leaving a command or a timed prop.
            BallAt(group.Find("Gate1").position, new Vector2(0.1f, 0));
            Wait(0.5f);
            Assert.True(((Vector2)gate2.position - Ball.position).magnitude < 0.1f);
            Assert.False(group.gameObject.activeSelf);
            Assert.Empty(PC.PropCommands);
            Assert.Empty(Timed());
        }
    }

    [Fact]
    public void InMatchAchievementsShowOneAtATimeInOrderWithSound()
    {
        string output = Output(() =>
        {
            // Stage 1001: player one's first goal does not show GoalMaster2.
            Stage(1001);
            Score(EPlayerIndex.One);
            Wait(0.1f);
            Assert.False(Shown("/FightRoot/StageAchEffects/GoalMaster2(Clone)"));
            // Player two is credited with the hit for the second goal, which shows LuckeyBall
            // first; GoalMaster2 follows only after LuckeyBall is gone.
            Score(EPlayerIndex.Two);
            Wait(0.1f);
            Assert.True(Shown("/FightRoot/StageAchEffects/LuckeyBall(Clone)"));
            Assert.False(Shown("/FightRoot/StageAchEffects/GoalMaster2(Clone)"));
            Wait(0.5f);
            Assert.False(Shown("/FightRoot/StageAchEffects/LuckeyBall(Clone)"));
            Assert.True(Shown("/FightRoot/StageAchEffects/GoalMaster2(Clone)"));
        });
        Assert.Contains("play LuckeyBall", output);
        Assert.Contains("play GoalMaster", output);
        Assert.Empty(Errors);
    }

    [Fact]
    public void RallyAndStreakTiersQueueAndANewRoundDropsThem()
    {
        // Reads the manager's private queue of achievements waiting to be shown.
        var queue = Field<List<StageAchievementData>>(StageAchieveManager.Instance, "_showList");
        var am = AchieveManager.Instance;
        am.TriggerEnter(EAchievementTrigger.FightStart, EGameType.Single);
        am.TriggerEnter(EAchievementTrigger.RoundBegin);
        // Alternating hitters; 19 hits queue one rally entry and the 20th queues a second.
        EPlayerIndex[] hits = { EPlayerIndex.One, EPlayerIndex.Two };
        for (int i = 0; i < 19; i++)
            am.TriggerEnter(EAchievementTrigger.HitBall, hits[i % 2]);
        Assert.Single(queue);
        am.TriggerEnter(EAchievementTrigger.HitBall, EPlayerIndex.Two);
        Assert.Equal(2, queue.Count);
        // A hitter twice in a row starts a new rally; the next tier stays at 15 exchanges.
        am.TriggerEnter(EAchievementTrigger.HitBall, EPlayerIndex.Two);
        for (int i = 0; i < 31; i++)
            am.TriggerEnter(EAchievementTrigger.HitBall, hits[i % 2]);
        // After the rally restarts, 31 alternating hits queue a third rally entry.
        Assert.Equal(3, queue.Count);
        for (int i = 0; i < 4; i++)
            am.TriggerEnter(EAchievementTrigger.Goal, EPlayerIndex.One);
        // Four player-one goals add two streak entries after the rally ones, with Params 2 and 3.
        Assert.Equal(new[] { 4, 4, 4, 3, 3 }, queue.Select(d => d.Type));
        Assert.Equal(new[] { 2, 3 }, queue.Skip(3).Select(d => d.Param));
        am.TriggerEnter(EAchievementTrigger.Goal, EPlayerIndex.Two);
        Assert.Equal(2, queue.Last().Type);
        // A new round empties the queue.
        am.TriggerEnter(EAchievementTrigger.RoundBegin);
        Assert.Empty(queue);
    }

    [Fact]
    public void MatchAchievementsAreSavedLoadedAndListedNewestHighestFirst()
    {
        // Seven player-one goals on stage 1005 complete achievements in the order listed.
        Stage(1005);
        for (int i = 0; i < 7; i++)
            Score(EPlayerIndex.One);
        Wait(1.5f);
        // The list is read after a 1.5 s wait so the match has ended.
        Assert.Equal(new uint[] { 1, 2, 3, 7, 5, 6, 8, 9 }, AchieveManager.Instance.CurFightShowList.Select(a => a.ID));
        Assert.Empty(Errors);
        Application.Quit();

        // After the reboot, completed states and progress counts are loaded from saved data.
        Reboot();
        var list = AchieveManager.Instance.AchieveList;
        Assert.Equal(new uint[] { 1, 2, 3, 7 }, list.Where(a => a.IsCompleted).Select(a => a.ID));
        Assert.Equal(1, list.Single(a => a.ID == 4).Progress);
        Assert.Equal(7, list.Single(a => a.ID == 11).Progress);
        Stage(1005);
        for (int i = 0; i < 7; i++)
            Score(EPlayerIndex.One);
        Wait(1.5f);
        // A second identical match lists only the newly completed achievements, and ID 4 rises to
        // 2.
        Assert.Equal(new uint[] { 5, 6, 8, 9 }, AchieveManager.Instance.CurFightShowList.Select(a => a.ID));
        Assert.Equal(2, list.Single(a => a.ID == 4).Progress);
    }
}
