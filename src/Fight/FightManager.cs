/*
 * Drives one match on the scene under /FightRoot; Initialize finds the ball, both players and the
 * AI on Player2, and hooks touch input into the Scheduler. FightStart loads the level's table and
 * resets the scores. Prepare then parks everything and schedules Begin, and Goal schedules Prepare
 * or GameOver, with all these delayed steps sharing one _nextState. GameOver saves stage results
 * and opens the settlement screen, or else plays the win effect and passes the end to
 * AdController.
 */
using System;
using UnityEngine;
using Fight;
using Fight.Props;
using Kernel;

/// <summary>
/// Per-player match state: the control found under FightRoot and the goals scored this match, which
/// FightStart sets to 0.
/// </summary>
public class FightPlayerData
{
    public PlayerControl pControl;
    public int Score;
}

/// <summary>
/// Runs a match: FightStart -> Prepare -> Begin -> End (a goal) -> Prepare, or GameOver at WIN_SCORE.
/// </summary>
public class FightManager : Singleton<FightManager>
{
    private const int WIN_SCORE = 7;
    private const float PREPARE_TIME = 1f;
    private const float GOAL_TIME = 1f;
    private const float WIN_EFFECT_TIME = 2f;

    public EGameType GameType { get; private set; }
    public uint CurLevelID;
    public LevelData CurLevelData;
    public Rigidbody2D Ball;
    public EPlayerIndex LastHitBallPlayer;
    public PropContainer PropContainer;
    /// <summary>
    /// Set by a stage revive; the next settlement offers no second one.
    /// </summary>
    public bool RecoverLife;

    /// <summary>
    /// Indexed by EPlayerIndex cast to int; the array has three slots and only One and Two are
    /// filled, so the remaining slot is null.
    /// </summary>
    private FightPlayerData[] _players;
    private PlayerAI _ai;
    private TableControl _table;
    private EGameState _state = EGameState.FightExit;
    /// <summary>
    /// The state the pending timer will enter; a second ChangeStateLater before the first fires
    /// overwrites it.
    /// </summary>
    private EGameState _nextState;
    private float _startTime;
    private Action<EPlayerIndex> _hitCallbacks;

    public void Initialize()
    {
        var root = GameObject.Find("/FightRoot").transform;
        Ball = root.Find("ball").GetComponent<Rigidbody2D>();
        _players = new FightPlayerData[3];
        _players[(int)EPlayerIndex.One] = new FightPlayerData { pControl = root.Find("Player1").GetComponent<PlayerControl>() };
        _players[(int)EPlayerIndex.Two] = new FightPlayerData { pControl = root.Find("Player2").GetComponent<PlayerControl>() };
        _ai = _players[(int)EPlayerIndex.Two].pControl.GetComponent<PlayerAI>();
        _ai.Init();
        PropContainer = new PropContainer(root.Find("Props"));
        // UpdateInput then runs on every Scheduler tick but acts only in Begin.
        Scheduler.Instance.AddUpdator(UpdateInput);
    }

    public void SetGameType(EGameType type)
    {
        GameType = type;
    }

    public FightPlayerData GetPlayerData(EPlayerIndex index)
    {
        return _players[(int)index];
    }

    public void ChangeGameState(EGameState state)
    {
        // End has no case here, since only Goal enters it; any state not listed is ignored.
        switch (state)
        {
            case EGameState.FightStart:
                FightStart();
                break;
            case EGameState.Prepare:
                Prepare();
                break;
            case EGameState.Begin:
                Begin();
                break;
            case EGameState.GameOver:
                GameOver();
                break;
            case EGameState.FightExit:
                FightExit();
                break;
        }
    }

    private void ChangeStateLater(EGameState state, float seconds)
    {
        // Set before the timer is added, because OnStateTimer reads it when the timer fires.
        _nextState = state;
        Scheduler.Instance.AddTimer(seconds, false, OnStateTimer);
    }

    private void OnStateTimer()
    {
        ChangeGameState(_nextState);
    }

    private void FightStart()
    {
        // A replay starts over a fight that never exited.
        ClearFight();
        _state = EGameState.FightStart;
        // GetData gives null for an unknown CurLevelID, and the next line then throws; CurLevelID
        // must be set before FightStart.
        CurLevelData = Singleton<ConfigManager>.Instance.LevelData.GetData(CurLevelID);
        _table = Singleton<SkinManager>.Instance.LoadTable(CurLevelData.TableName);
        // The effects are searched for on the table just loaded and its children; a table without
        // them leaves the fields null.
        _table.GoalEffect = _table.GetComponentInChildren<IGoalEffect>();
        _table.WinEffect = _table.GetComponentInChildren<IWinEffect>();
        Singleton<SkinManager>.Instance.SetBallSprite();
        _players[(int)EPlayerIndex.One].Score = 0;
        _players[(int)EPlayerIndex.Two].Score = 0;
        // A revive of a match left by Quit does not carry over to the next one.
        RecoverLife = false;
        // ResetAI disables the AI; only a game against the computer turns it back on.
        _ai.ResetAI();
        _ai.enabled = FightCommon.IsSingleOrStage(GameType);
        PropContainer.Initialize(CurLevelData);
        Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.FightStart, GameType);
        if (GameType == EGameType.Stage)
        {
            MonoSingleton<GameAnalyticsManager>.Instance.StageStart(CurLevelID);
        }
        // Start of the stage-win time reported in GameOver; Time.time does not advance while
        // timeScale is zero, so paused time is not counted.
        _startTime = Time.time;
        SendScore();
        Prepare();
    }

    private void Prepare()
    {
        _state = EGameState.Prepare;
        _players[(int)EPlayerIndex.One].pControl.ResetPosition();
        _players[(int)EPlayerIndex.Two].pControl.ResetPosition();
        // The ball waits at the centre, where the computer can serve it too.
        Ball.velocity = Vector2.zero;
        Ball.transform.position = Vector3.zero;
        LastHitBallPlayer = EPlayerIndex.None;
        Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.RoundBegin);
        ChangeStateLater(EGameState.Begin, PREPARE_TIME);
    }

    private void Begin()
    {
        _state = EGameState.Begin;
        if (_ai.enabled)
        {
            _ai.StartAction(true);
        }
    }

    /// <summary>
    /// index is the player who scored; goals count only while playing.
    /// </summary>
    public void Goal(EPlayerIndex index)
    {
        // Blocks a second goal in the same round: the state moves to End at once, so the ball
        // touching a goal again during GOAL_TIME scores nothing.
        if (_state != EGameState.Begin)
        {
            return;
        }
        _state = EGameState.End;
        _players[(int)index].Score++;
        _ai.StartAction(false);
        Ball.velocity = Vector2.zero;
        PropContainer.ClearCommand();
        _table.PlayGoalEffect(index);
        Singleton<ShakePhone>.Instance.Shake();
        MonoSingleton<SoundManager>.Instance.PlayerSound("goal", 1f, SoundManager.ESourcePointType.None);
        SendScore();
        // The scorer's new total picks the next step: a goal at 6 makes 7, which reaches
        // WIN_SCORE, so GameOver follows after GOAL_TIME; a goal at 5 makes 6, so a new round is
        // prepared.
        ChangeStateLater(_players[(int)index].Score >= WIN_SCORE ? EGameState.GameOver : EGameState.Prepare, GOAL_TIME);
        Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.Goal, index);
    }

    private void GameOver()
    {
        _state = EGameState.GameOver;
        int score1 = _players[(int)EPlayerIndex.One].Score;
        int score2 = _players[(int)EPlayerIndex.Two].Score;
        Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.FightOver, CurLevelID, score1, score2);
        if (GameType == EGameType.Stage)
        {
            if (score1 > score2)
            {
                // Stars come from the opponent's score: 7-3 gives 2 stars.
                LocalRecord.Level_SaveScore(CurLevelID, FightCommon.GetStarByScore(score1, score2));
                // Unlocks the next ID unless this is the highest in the level table; winning 1004
                // unlocks 1005.
                if (CurLevelID < Singleton<ConfigManager>.Instance.LevelData.MaxStageID)
                {
                    LocalRecord.Level_Unlock(CurLevelID + 1);
                }
                MonoSingleton<GameAnalyticsManager>.Instance.StageComplete(CurLevelID, score2);
                MonoSingleton<GameAnalyticsManager>.Instance.TimeForWinTheStage(Time.time - _startTime);
            }
            else
            {
                MonoSingleton<GameAnalyticsManager>.Instance.StageFailed(CurLevelID, score1);
            }
            // Stage matches end on the settlement screen with both scores; the win effect and
            // AdController path below serves the other game types.
            Singleton<UIManager>.Instance.ShowGameUI("StageSettlementUI", score1, score2);
            return;
        }
        // Player2 is shown as the winner unless Player1 is strictly ahead.
        _table.PlayWinEffect(score1 > score2 ? EPlayerIndex.One : EPlayerIndex.Two);
        Scheduler.Instance.AddTimer(WIN_EFFECT_TIME, false, AfterWinEffect);
    }

    private void AfterWinEffect()
    {
        _table.HideWinEffect();
        bool p1Win = _players[(int)EPlayerIndex.One].Score > _players[(int)EPlayerIndex.Two].Score;
        // ExitFight is handed to AdController as the callback that returns to the menu.
        MonoSingleton<AdController>.Instance.GameOver(GameType, p1Win, ExitFight);
    }

    /// <summary>
    /// A revive takes back the other side's last goal and plays a new round.
    /// </summary>
    public void StageRecoverLife(bool recover)
    {
        // A refusal stores false and changes nothing else.
        RecoverLife = recover;
        if (!recover)
        {
            return;
        }
        var other = _players[(int)EPlayerIndex.Two];
        // The score never goes below zero: at 0 no goal is taken back, but the round still
        // restarts.
        if (other.Score > 0)
        {
            other.Score--;
        }
        SendScore();
        // Prepare rather than FightStart, so the table, Player1's score and the props carry over
        // into the new round.
        Prepare();
    }

    public void PauseGame(bool pause)
    {
        Time.timeScale = pause ? 0f : 1f;
    }

    public void ExitFight()
    {
        // Time runs again first, so the screens' close tweens can finish.
        PauseGame(false);
        MenuState.OpenLevelUI = GameType == EGameType.Stage;
        MonoSingleton<Main>.Instance.ChangeState("MenuState");
    }

    private void FightExit()
    {
        ClearFight();
        _state = EGameState.FightExit;
    }

    private void ClearFight()
    {
        // Passes both pending callbacks to RemoveTimer, so a step scheduled in the old match is
        // not left to act on a new one.
        Scheduler.Instance.RemoveTimer(OnStateTimer);
        Scheduler.Instance.RemoveTimer(AfterWinEffect);
        PropContainer.Clear(true);
        PropContainer.Uninitialize();
        _ai.StartAction(false);
        _ai.ResetAI();
        Time.timeScale = 1f;
        Ball.velocity = Vector2.zero;
        if (_table != null)
        {
            UnityEngine.Object.Destroy(_table.gameObject);
            _table = null;
        }
    }

    public void SetHitIndex(EPlayerIndex index)
    {
        LastHitBallPlayer = index;
        if (_hitCallbacks != null)
        {
            _hitCallbacks(index);
        }
        Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.HitBall, index);
    }

    public void AddPlayerHitCallback(Action<EPlayerIndex> callback)
    {
        _hitCallbacks += callback;
    }

    public void DelPlayerHitCallback(Action<EPlayerIndex> callback)
    {
        _hitCallbacks -= callback;
    }

    public Vector2 GetBorderPositions(Vector2 pos, float radius)
    {
        // Before a table is loaded, or after a clear, the position is returned unclamped.
        return _table == null ? pos : _table.BorderTool.GetBorderPositions(pos, radius);
    }

    private void SendScore()
    {
        Singleton<MessageCenter>.Instance.SendNotification((uint)MsgIDDefine.FightScoreChange,
            _players[(int)EPlayerIndex.One].Score, _players[(int)EPlayerIndex.Two].Score);
    }

    /// <summary>
    /// A finger in the lower half steers Player1; in the upper half Player2, in a two-player game.
    /// </summary>
    private void UpdateInput()
    {
        if (_state != EGameState.Begin || Time.timeScale == 0f)
        {
            return;
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            // The two halves meet at world y 0, the centre where Prepare puts the ball.
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
            if (pos.y < 0)
            {
                _players[(int)EPlayerIndex.One].pControl.SetTargetPos(pos);
            }
            else if (GameType == EGameType.Multi)
            {
                // Outside a two-player game, upper-half touches do nothing and Player2 is left to
                // the AI.
                _players[(int)EPlayerIndex.Two].pControl.SetTargetPos(pos);
            }
        }
    }
}
