/*
 * Tests what the game does at start and how its core services behave. GameTest gives each test a
 * freshly booted scene and an empty prefs folder. The tests then drive UIManager, StateMachine,
 * Scheduler timers, MessageCenter, the configs and LocalRecord directly, and move game time
 * forward with Wait.
 */
using System.Collections.Generic;
using Assets.Script.Common.StateMachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void StartShowsWelcomeWithVersionConfigsAndFirstStage()
    {
        // Errors must stay empty as well, so any error or exception logged during boot fails this
        // test.
        Assert.True(UIManager.Instance.IsTheUIShowing("WelcomeUI"));
        Assert.Equal("Version: 1.0.0", Find("/UIRoot/Bottom/WelcomeUI/GameVersion").GetComponent<Text>().text);
        Assert.NotNull(ConfigManager.Instance.LevelData.GetData(1001));
        // On fresh prefs the first stage scores 0, which marks it as unlocked, while 1002 gives -1
        // as locked (see the last test).
        Assert.Equal(0, LocalRecord.Level_GetScore(1001));
        Assert.Empty(Errors);
    }

    [Fact]
    public void PrefsSavedOnQuitAreFoundByTheNextRun()
    {
        Run("call ShakePhone.SetNeedParticle false");
        Application.Quit();
        // Reboot clears the singletons, so ShakePhone is built again rather than keeping its old
        // field, and NeedParticle must come back from prefs.
        Reboot();
        Assert.False(ShakePhone.Instance.NeedParticle);
    }

    [Fact]
    public void UIManagerShowsClosesAndCallsBack()
    {
        int done = 0;
        UIManager.Instance.ShowGameUI("QuitGameUI");
        GameObject root = Find("/UIRoot/Top/QuitGameUI");
        Assert.True(UIManager.Instance.IsTheUIShowing("QuitGameUI"));
        UIManager.Instance.CloseGameUI("QuitGameUI", () => done++);
        // Closing is not immediate: the callback waits until game time moves on, and half a second
        // is enough for it to run.
        Assert.Equal(0, done);
        Wait(0.5f);
        Assert.Equal(1, done);
        Assert.False(root.activeSelf);
        Assert.False(UIManager.Instance.IsTheUIShowing("QuitGameUI"));
        // Closing a UI that is already closed runs the callback at once, so done goes from 1 to 2
        // without any Wait.
        UIManager.Instance.CloseGameUI("QuitGameUI", () => done++);
        Assert.Equal(2, done);
        UIManager.Instance.ShowGameUI("QuitGameUI");
        // Showing the UI again reuses the same GameObject instead of making a new copy.
        Assert.Same(root, Find("/UIRoot/Top/QuitGameUI"));
        UIManager.Instance.CloseAllGameUI();
        Wait(0.5f);
        // CloseAllGameUI also closes WelcomeUI, which boot showed.
        Assert.False(UIManager.Instance.IsTheUIShowing("WelcomeUI"));
        Assert.False(root.activeSelf);
    }

    /// <summary>
    /// Adds each Enter and Exit to a shared log, so the order of calls across states can be
    /// compared.
    /// </summary>
    class Step : State
    {
        public List<string> Log;
        public string Name;
        public override void Enter() { Log.Add("enter " + Name); }
        public override void Exit() { Log.Add("exit " + Name); }
    }

    [Fact]
    public void StateMachineExitsTheOldStateBeforeEnteringTheNew()
    {
        var log = new List<string>();
        var machine = new StateMachine();
        machine.AddState("a", new Step { Log = log, Name = "a" });
        machine.AddState("b", new Step { Log = log, Name = "b" });
        machine.ChangeState("a");
        machine.ChangeState("b");
        // The first ChangeState logs no exit, because no state was current yet.
        Assert.Equal(new[] { "enter a", "exit a", "enter b" }, log);
    }

    [Fact]
    public void SchedulerTimersFireOnceLoopAndIgnoreDuplicates()
    {
        int once = 0, loop = 0;
        FightUpdater.OnScheduler onceCall = () => once++;
        FightUpdater.OnScheduler loopCall = () => loop++;
        Scheduler.Instance.AddTimer(0.5f, false, onceCall);
        // The same delegate is added twice, but once ends at 1, so the second add is ignored.
        Scheduler.Instance.AddTimer(0.5f, false, onceCall);
        Scheduler.Instance.AddTimer(0.25f, true, loopCall);
        Wait(0.4f);
        Assert.Equal(0, once);
        // After 1.1 s in total, the 0.25 s loop has fired at 0.25, 0.5, 0.75 and 1.0, which makes
        // 4; 1.25 is not reached yet.
        Wait(0.7f);
        Assert.Equal(1, once);
        Assert.Equal(4, loop);
        Scheduler.Instance.RemoveTimer(loopCall);
        Wait(0.5f);
        Assert.Equal(4, loop);
    }

    /// <summary>
    /// Listens to a single message id and records the first content argument of each notification
    /// it gets.
    /// </summary>
    class Listener : UIBase
    {
        public uint Id;
        public List<object> Got = new List<object>();
        public override List<uint> NotificationRegister() { return new List<uint> { Id }; }
        public override void NotificationHandle(uint msgID, params object[] content) { Got.Add(content[0]); }
    }

    [Fact]
    public void MessageCenterRoutesOnlyToObserversOfTheId()
    {
        var hint = new Listener { Id = (uint)MsgIDDefine.HintUI };
        var other = new Listener { Id = (uint)MsgIDDefine.TestUI };
        MessageCenter.Instance.AddObserver(hint);
        MessageCenter.Instance.AddObserver(other);
        MessageCenter.Instance.SendNotification((uint)MsgIDDefine.HintUI, "hi");
        MessageCenter.Instance.RemoveObserver(hint);
        // "again" is sent after hint is removed, so only "hi" arrives; other listens to TestUI and
        // gets nothing.
        MessageCenter.Instance.SendNotification((uint)MsgIDDefine.HintUI, "again");
        Assert.Equal(new object[] { "hi" }, hint.Got);
        Assert.Empty(other.Got);
    }

    [Fact]
    public void ConfigsLoadEveryLevelAndString()
    {
        var levels = ConfigManager.Instance.LevelData;
        foreach (uint id in new uint[] { 101, 102, 103, 104, 1001, 1002, 1003, 1004, 1005 })
            Assert.Equal(id, levels.GetData(id).ID);
        Assert.Equal(1005u, levels.MaxStageID);
        // AI speed rises across the first stages, so 104 must be faster than 101.
        Assert.True(levels.GetData(104).AISpeed > levels.GetData(101).AISpeed);
        Assert.Equal("Not available right now.", CommonString.GetStringByID(3));
    }

    [Fact]
    public void LocalRecordKeepsTheBestScoreAndMarksLockedLevels()
    {
        Assert.Equal(-1, LocalRecord.Level_GetScore(1002));
        LocalRecord.Level_SaveScore(1002, 2);
        // A lower score does not replace a better one, so 2 stays.
        LocalRecord.Level_SaveScore(1002, 1);
        LocalRecord.Level_Unlock(1002);
        // Unlocking a level that already has a score keeps the score (2) instead of resetting it
        // to 0.
        Assert.Equal(2, LocalRecord.Level_GetScore(1002));
        LocalRecord.Level_Unlock(1003);
        // A locked level (-1) that is unlocked reads 0 afterwards.
        Assert.Equal(0, LocalRecord.Level_GetScore(1003));
    }
}
