/*
 * Tracks achievement progress and completion for non-Multi games and keeps both in PlayerPrefs.
 * Initialize builds one shared AchStatistic per (type, score limit) pair from the config rows.
 * Each row is wrapped in an AchievementInfo that reads its progress live from that shared
 * statistic, and is filed into a completed or an uncompleted list. During a fight, TriggerEnter
 * must see FightStart first, because that call sets the game type used to filter every later
 * event. The hit, goal and fight-over handlers then raise statistics and record each one they
 * touch in _curFightChangeDic. At FightOver, GetCurFightChangeList completes the tiers that were
 * reached, saves, and builds CurFightShowList for the settlement screen; stage effects are
 * forwarded to StageAchieveManager as events occur.
 */
using System.Collections.Generic;
using Achievement;
using UnityEngine;

public class AchieveManager : Singleton<AchieveManager> {
    /// <summary>
    /// One entry per distinct statistic ID, e.g. "4_0". Several config tiers can share an entry, so
    /// progress accrues once and is compared against each tier's own Param.
    /// </summary>
    private List<AchStatistic> _achStatisticList;
    /// <summary>
    /// Set only by FightStart and kept until the next FightStart, so every hit, goal and round
    /// event in between is filtered by it.
    /// </summary>
    private Fight.EGameType _curGameType;
    private StageAchieveManager _stageAchieveManager;
    //本局数据变动集合
    private Dictionary<string, AchStatistic> _curFightChangeDic;
    /// <summary>
    /// Sprite cache filled lazily by GetAchievementIcon and keyed by icon name.
    /// </summary>
    public Dictionary<string, Sprite> AchievementIcons = new Dictionary<string, Sprite>();
    /// <summary>
    /// Keyed by statistic ID. Each list holds the uncompleted tiers with SettlementUIPriority 1, in
    /// config order; a tier is removed from its list once it completes.
    /// </summary>
    private Dictionary<string, List<AchievementInfo>> _defaultSettlementUIShow;   //本局没改变的成就 另存数据 用于补一条展示内容
    /// <summary>
    /// Every AchievementInfo sits in exactly one of CompletedList or UncompletedList;
    /// AchieveComplete is the only code that moves one from uncompleted to completed.
    /// </summary>
    protected List<AchievementInfo> CompletedList;
    protected List<AchievementInfo> UncompletedList;
    /// <summary>
    /// Cleared at FightStart and rebuilt by GetCurFightChangeList at FightOver; it stays empty for
    /// Multi games, because those never reach either step.
    /// </summary>
    public List<AchievementInfo> CurFightShowList;        //本局的数据
    /// <summary>
    /// Every AchievementInfo in config order; filled once by Initialize.
    /// </summary>
    public List<AchievementInfo> AchieveList;

    //关卡
    private List<Fight.EPlayerIndex> _hitSequence = new List<Fight.EPlayerIndex>();
    /// <summary>
    /// Scorer of each goal in the current fight, in order. It is cleared only at FightStart, so
    /// goal runs span rounds, unlike _hitSequence, which is reset every RoundBegin.
    /// </summary>
    private List<Fight.EPlayerIndex> _goalSequence = new List<Fight.EPlayerIndex>();
    /// <summary>
    /// Player One hits since the last opponent hit or RoundBegin, capped at 5 because only the
    /// first five in a run add HitCount progress.
    /// </summary>
    private int _myContinuousHitCount;

    /// <summary>
    /// Rebuilds every list from scratch and reloads progress and flags from PlayerPrefs, so a
    /// second call discards any in-memory progress not yet saved. It must run before any
    /// TriggerEnter.
    /// </summary>
    public void Initialize() {
        _stageAchieveManager = Singleton<StageAchieveManager>.Instance;
        _achStatisticList = new List<AchStatistic>();
        _curFightChangeDic = new Dictionary<string, AchStatistic>();
        CurFightShowList = new List<AchievementInfo>();
        _defaultSettlementUIShow = new Dictionary<string, List<AchievementInfo>>();
        CompletedList = new List<AchievementInfo>();
        UncompletedList = new List<AchievementInfo>();
        AchieveList = new List<AchievementInfo>();

        var allData = Singleton<ConfigManager>.Instance.AchievementData.GetDataList();
        for (var i = 0; i < allData.Count; i++) {
            // Config rows with the same Type and ScoreLimit get the same statistic object: two
            // rows of type 4 with limit 0 both read "4_0". The saved progress is loaded only when
            // that statistic is first created.
            var stat = GetOrAddAchStatistic(allData[i].Type, allData[i].ScoreLimit);
            var info = new AchievementInfo(allData[i], stat);
            // The completion flag is stored per config ID, separately from progress. A tier whose
            // saved progress already meets Param still counts as uncompleted until
            // RefreshAchievementState or a settlement completes it.
            info.IsCompleted = LoadAchievementState(allData[i].ID);    // 加载成就状态
            if (info.IsCompleted) {
                CompletedList.Add(info);
            } else {
                UncompletedList.Add(info);
                // Only uncompleted tiers are kept as settlement fillers; already completed ones
                // are never shown as filler.
                if (info.Data.SettlementUIPriority == 1) {   //每局结算时没有变化的 但也要显示一条数据
                    if (!_defaultSettlementUIShow.ContainsKey(info.GeneralID)){
                        _defaultSettlementUIShow.Add(info.GeneralID, new List<AchievementInfo>());
                    }
                    _defaultSettlementUIShow[info.GeneralID].Add(info);
                }
            }
            AchieveList.Add(info);
        }
    }

    public void Uninitialize() {
        // Only writes the current state; the in-memory lists are kept.
        SaveDatas();
    }

    /// <summary>
    /// 获得当局改变的成就数据
    /// </summary>
    private void GetCurFightChangeList() {
        // Completes each uncompleted tier whose statistic changed this fight and now meets Param,
        // then saves. It then collapses adjacent tiers of the same statistic to one entry, sorts,
        // and appends one filler tier for each priority-1 statistic group that has no entry.
        CurFightShowList.Clear();
        // Runs backward because AchieveComplete removes index i from UncompletedList; a forward
        // loop would skip the element after each removal. As a result, CurFightShowList is built
        // in reverse config order.
        for (var i = UncompletedList.Count - 1; i >= 0; i--) {
            var generalID = UncompletedList[i].GeneralID;
            // _curFightChangeDic holds references to the live statistics, so this compares current
            // progress, not a snapshot. A tier reached by a statistic that was not touched this
            // fight is left for RefreshAchievementState.
            if (_curFightChangeDic.ContainsKey(generalID) && _curFightChangeDic[generalID].Progress >= UncompletedList[i].Data.Param) {
                CurFightShowList.Add(UncompletedList[i]);
                AchieveComplete(i);
            }
        }
        // Saving here persists the new completion flags before the display list is trimmed.
        SaveDatas();

        //补充其他没有参与计数的成就
        var recieveList = new List<string>();
        // A tier shown this fight marks its statistic group as represented and is taken out of the
        // filler pool, so that group gets no extra filler entry.
        for (var i = CurFightShowList.Count - 1; i >= 0; i--) {
            var generalID = CurFightShowList[i].GeneralID;
            if (_defaultSettlementUIShow.ContainsKey(generalID)) {
                if (!recieveList.Contains(generalID)) {
                    recieveList.Add(generalID);
                }
                for (var k = 0; k < _defaultSettlementUIShow[generalID].Count; k++) {
                    if (_defaultSettlementUIShow[generalID][k].ID == CurFightShowList[i].ID) {
                        _defaultSettlementUIShow[generalID].RemoveAt(k);
                        break;
                    }
                }
            }

            //只需要最高的一条
            if (i < CurFightShowList.Count - 1 && generalID == CurFightShowList[i + 1].GeneralID) {
                // Only adjacent entries collapse, and the entry at the lower index survives. Tiers
                // A1, A2 (same statistic) and B1 all reached give [B1, A2, A1]; at i=1, A2 matches
                // A1, so A1 is removed, leaving [B1, A2], which keeps the later config row.
                CurFightShowList.RemoveAt(i + 1);
            }
        }
        // Sorting happens before the fillers are added, so filler entries always come after the
        // sorted ones.
        CurFightShowList.Sort(SortTool.AchievementInfo_ByPriority);

        //用于都没有参与计数的成就
        foreach (var generalID in _defaultSettlementUIShow.Keys) {
            // A group gets a filler only if none of its tiers is already shown; the filler is the
            // first remaining priority-1 tier of that group in config order.
            if (!recieveList.Contains(generalID) && _defaultSettlementUIShow[generalID].Count > 0) {
                CurFightShowList.Add(_defaultSettlementUIShow[generalID][0]);
            }
        }
    }

    /// <summary>
    /// 刷新成就状态为已完成
    /// </summary>
    public void RefreshAchievementState() {
        // Unlike settlement, this checks every uncompleted tier against current progress, whether
        // or not it changed this fight, and adds nothing to CurFightShowList.
        for (var i = UncompletedList.Count - 1; i >= 0; i--) {
            if (GetAchieveProgress(UncompletedList[i].GeneralID) >= UncompletedList[i].Data.Param) {
                // A completed tier leaves the filler pool, as in GetCurFightChangeList.
                if (_defaultSettlementUIShow.ContainsKey(UncompletedList[i].GeneralID)) {
                    _defaultSettlementUIShow[UncompletedList[i].GeneralID].Remove(UncompletedList[i]);
                }
                AchieveComplete(i);
            }
        }
        SaveDatas();
    }

    /// <summary>
    /// Adds to CompletedList before removing, so the index is still valid while it is read; callers
    /// must walk UncompletedList backward.
    /// </summary>
    private void AchieveComplete(int index) {
        CompletedList.Add(UncompletedList[index]);
        UncompletedList[index].IsCompleted = true;
        UncompletedList.RemoveAt(index);
    }

    /// <summary>
    ///　获得成就相关的数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="scorelimit"></param>
    /// <returns></returns>
    private AchStatistic GetOrAddAchStatistic(int type, int scorelimit) {
        // A linear search on the (type, limit) pair. On a miss it creates the statistic and loads
        // its saved progress: type 3, limit 2 gives ID "3_2" and key "AchievementProgress_3_2".
        for (var i = 0; i < _achStatisticList.Count; i++) {
            if (_achStatisticList[i].IsEqual(type, scorelimit)) {
                return _achStatisticList[i];
            }
        }
        var stat = new AchStatistic(type, scorelimit);
        stat.SetProgress(LoadAchievementProgress(stat.ID));
        _achStatisticList.Add(stat);
        return stat;
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveDatas() {
        // Writes every statistic's progress and every tier's completion flag, so uncompleted flags
        // are rewritten as 0 each time.
        for (var i = 0; i < _achStatisticList.Count; i++) {
            SaveAchievementProgress(_achStatisticList[i].ID, _achStatisticList[i].Progress);
        }
        for (var i = 0; i < CompletedList.Count; i++) {
            SaveAchievementState(CompletedList[i].ID, true);
        }
        for (var i = 0; i < UncompletedList.Count; i++) {
            SaveAchievementState(UncompletedList[i].ID, false);
        }
    }

    /// <summary>
    /// 获得成就成就对应技能的icon
    /// </summary>
    /// <param name="icon"></param>
    /// <returns></returns>
    public Sprite GetAchievementIcon(string icon) {
        // The first request for a name loads it through ResourceManager and caches whatever comes
        // back, so later requests for that name never reload.
        if (AchievementIcons.ContainsKey(icon)) {
            return AchievementIcons[icon];
        }
        var sprite = ResourceManager.Instance.LoadSprite(icon);
        AchievementIcons.Add(icon, sprite);
        return sprite;
    }

    /// <summary>
    /// 触发一个成就
    /// </summary>
    /// <param name="trigger"></param>
    /// <param name="param"></param>
    public void TriggerEnter(EAchievementTrigger trigger, params object[] param) {
        // The game type is captured before the Multi check, so a Multi FightStart still switches
        // the mode; every later event, including RoundBegin for StageAchieveManager, is then
        // dropped until a non-Multi FightStart.
        if (trigger == EAchievementTrigger.FightStart) {
            _curGameType = (Fight.EGameType) param[0];
        }
        if (_curGameType == Fight.EGameType.Multi) {
            return; // 不管双人模式
        }

        switch (trigger) {
            case EAchievementTrigger.FightStart:
                _curFightChangeDic.Clear();
                CurFightShowList.Clear();
                _goalSequence.Clear();
                break;
            case EAchievementTrigger.FightOver:
                // Params are boxed and unboxed by exact type: FightOver needs (uint, int, int),
                // and a boxed int passed as the level id throws InvalidCastException.
                var lvid = (uint) param[0];
                var score1 = (int) param[1];
                var score2 = (int) param[2];
                TriggerFightOver(lvid, score1, score2);

                //显示一段通关后的成就界面
                GetCurFightChangeList();
                break;
            case EAchievementTrigger.RoundBegin:
                // Hit tracking and the stage effect queue reset each round, while goal history and
                // _curFightChangeDic last for the whole fight.
                _hitSequence.Clear();
                _myContinuousHitCount = 0;
                _stageAchieveManager.TriggerEnter(EAchievementTrigger.RoundBegin);
                break;
            case EAchievementTrigger.RoundEnd:
                break;
            case EAchievementTrigger.HitBall:
                var hitIndex = (Fight.EPlayerIndex) param[0];
                TriggerHitBall(hitIndex);
                break;
            case EAchievementTrigger.Goal:
                var goalIndex = (Fight.EPlayerIndex) param[0];
                TriggerGoal(goalIndex);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 关卡事件 - 击球
    /// </summary>
    /// <param name="hitIndex"></param>
    private void TriggerHitBall(Fight.EPlayerIndex hitIndex) {
        // HitCount rises only for player One and by at most 5 per run: seven One hits with no
        // opponent hit in between add 5, and any hit by Two starts a new run.
        if (hitIndex == Fight.EPlayerIndex.One) {
            if (_myContinuousHitCount < 5) {
                AddAchieveProgress(AchievementTool.HitCountKey);
                _myContinuousHitCount++;
            }
        } else {
            _myContinuousHitCount = 0;
        }

        // _hitSequence keeps only a strictly alternating run of hitters. A repeat hitter restarts
        // it with just that hitter. Each completed pair counts one exchange: One, Two, One, Two
        // gives 4 entries and so 2 exchanges.
        if (_hitSequence.Count == 0 || _hitSequence[_hitSequence.Count - 1] != hitIndex) {
            _hitSequence.Add(hitIndex);
            if (_hitSequence.Count % 2 == 0) {
                var count = _hitSequence.Count / 2;
                // SetAchieveProgress only raises progress, so HitMaster keeps the best exchange
                // count ever reached, while the effect is judged on this rally's count.
                SetAchieveProgress(AchievementTool.HitMasterKey, count);
                _stageAchieveManager.ShowEffect(EStageAchieveType.HitMaster, count);
            }
        } else if (_hitSequence[_hitSequence.Count - 1] == hitIndex) {
            _hitSequence.Clear();
            _hitSequence.Add(hitIndex);
        }
    }

    /// <summary>
    /// 关卡事件 - 进球
    /// </summary>
    /// <param name="goalIndex"></param>
    private void TriggerGoal(Fight.EPlayerIndex goalIndex) {
        // Goals by either player are recorded, because the GoalMaster run length below counts back
        // from the latest goal.
        _goalSequence.Add(goalIndex);
        if (goalIndex == Fight.EPlayerIndex.One) {
            AddAchieveProgress(AchievementTool.GoalCountKey);
            // FirstBlood counts only when player One scores the fight's very first goal.
            if (_goalSequence.Count == 1) {
                AddAchieveProgress(AchievementTool.FirstBloodKey);
            }
            // Reads the last hitter of the current rally, so at least one HitBall must have been
            // recorded since RoundBegin; on an empty list the index is out of range. A goal by One
            // after Two touched the ball last counts as LuckeyBall.
            if (_hitSequence[_hitSequence.Count - 1] == Fight.EPlayerIndex.Two) {
                AddAchieveProgress(AchievementTool.LuckeyBallKey);
                _stageAchieveManager.ShowEffect(EStageAchieveType.LuckeyBall);
            }
            // Counts the trailing run of One's goals across the fight: goals Two, One, One, One
            // give 3. StageAchieveManager ignores runs under 2.
            var goalMasterCount = 0;
            for (var i = _goalSequence.Count - 1; i >= 0; i--) {
                if (_goalSequence[i] == Fight.EPlayerIndex.One) {
                    goalMasterCount++;
                } else { break; }
            }
            SetAchieveProgress(AchievementTool.GoalMasterKey, goalMasterCount);
            _stageAchieveManager.ShowEffect(EStageAchieveType.GoalMaster, goalMasterCount);

            // Reads FightManager's prop state at the moment of the goal.
            if (Singleton<FightManager>.Instance.PropContainer.IsPlayer2Freezing()) {
                AddAchieveProgress(AchievementTool.FreezingGoalKey);
            }
        } else if (goalIndex == Fight.EPlayerIndex.Two) {
            // TragicBall is a goal by Two where player One touched the ball last.
            if (_hitSequence[_hitSequence.Count - 1] == Fight.EPlayerIndex.One) {
                AddAchieveProgress(AchievementTool.TragicBallKey);
                _stageAchieveManager.ShowEffect(EStageAchieveType.TragicBall);
            }
        }
    }

    /// <summary>
    /// The Stage and Single checks are mode-specific; win-count and fixed-score checks run for
    /// both, since Multi games never get here.
    /// </summary>
    private void TriggerFightOver(uint lvid, int score1, int score2) {
        if (_curGameType == Fight.EGameType.Stage) {
            CheckStagePass(lvid, score1, score2);
        } else if (_curGameType == Fight.EGameType.Single) {
            CheckDefeatAI(lvid, score1, score2);
        }
        CheckWinCountAndFixScore(score1, score2);
    }

    /// <summary>
    /// 检查关卡通过
    /// </summary>
    /// <param name="lvid"></param>
    /// <param name="score1"></param>
    /// <param name="score2"></param>
    private void CheckStagePass(uint lvid, int score1, int score2) {
        // A tie does not return, so score1 == score2 counts as a pass.
        if (score1 < score2) {
            return;
        }
        for (var i = 0; i < _achStatisticList.Count; i++) {
            var data = _achStatisticList[i];
            // Every StagePass statistic gets the same highest level id, whatever its ScoreLimit.
            if (data.EAchieveType == EAchievementType.StagePass) {
                // Keeps the highest level id passed rather than adding to it. This assumes later
                // levels have larger ids and are compared against Param.
                data.SetProgress(System.Math.Max(data.Progress, (int) lvid));
                UpdateCurFightChangeList(data.ID, data);
            }
        }
    }

    /// <summary>
    /// 检查战胜不同难度的AI
    /// </summary>
    /// <param name="lvid"></param>
    /// <param name="score1"></param>
    /// <param name="score2"></param>
    private void CheckDefeatAI(uint lvid, int score1, int score2) {
        // A tie passes this check too; the margin is then 0, which matches only statistics with
        // ScoreLimit 0.
        if (score1 < score2) {
            return;
        }
        // The level ids 101 to 104 select DefeatAI1 to DefeatAI4. Any other id logs an error and
        // changes no statistic.
        var type = EAchievementType.DefeatAI1;
        switch (lvid) {
            case 101:
                type = EAchievementType.DefeatAI1;
                break;
            case 102:
                type = EAchievementType.DefeatAI2;
                break;
            case 103:
                type = EAchievementType.DefeatAI3;
                break;
            case 104:
                type = EAchievementType.DefeatAI4;
                break;
            default:
                Debug.LogError("ERROR: CheckDefeatAI lvid=" + lvid);
                return;
        }
        // Win 5–2 against lvid 102: the margin is 3, so DefeatAI2 statistics with limit 0 or limit
        // 3 advance by one, and one with limit 2 does not.
        var scoreDelta = score1 - score2;
        for (var i = 0; i < _achStatisticList.Count; i++) {
            var data = _achStatisticList[i];
            if (data.ConditionSatisfy(type, scoreDelta)) {
                data.AddProgress();
                UpdateCurFightChangeList(data.ID, data);
            }
        }
    }

    /// <summary>
    /// 检查胜利场次 和 不同比分的胜利
    /// </summary>
    /// <param name="score1"></param>
    /// <param name="score2"></param>
    private void CheckWinCountAndFixScore(int score1, int score2) {
        // The same margin feeds both checks. WinCount needs a strict win. FixedScore is not tied
        // to winning: limit 0 advances after every Stage or Single fight, and limit 2 advances
        // only on a margin of exactly 2, e.g. 4–2.
        var scoreDelta = score1 - score2;
        for (var i = 0; i < _achStatisticList.Count; i++) {
            var data = _achStatisticList[i];
            if (data.EAchieveType == EAchievementType.WinCount && scoreDelta > 0) {
                data.AddProgress();
                UpdateCurFightChangeList(data.ID, data);
            } else if (data.ConditionSatisfy(EAchievementType.FixedScore, scoreDelta)) {
                data.AddProgress();
                UpdateCurFightChangeList(data.ID, data);
            }
        }
    }

    /// <summary>
    /// 刷新变化map的数据
    /// </summary>
    private void UpdateCurFightChangeList(string key, AchStatistic statistic) {
        // Keeps the first entry per key; later calls change nothing, since each ID maps to a
        // single statistic object anyway.
        if (!_curFightChangeDic.ContainsKey(key)) {
            _curFightChangeDic.Add(key, statistic);
        }
    }

    /// <summary>
    /// 获得某个成就的进度
    /// </summary>
    /// <param name="generalid"></param>
    /// <returns></returns>
    private int GetAchieveProgress(string generalid) {
        // An unknown ID logs an error and returns 0, which never meets a positive Param.
        for (var i = 0; i < _achStatisticList.Count; i++) {
            if (_achStatisticList[i].ID == generalid) {
                return _achStatisticList[i].Progress;
            }
        }
        Debug.LogError("GetAchieveProgress ERROR : " + generalid);
        return 0;
    }

    /// <summary>
    /// 设置某个成就的进度
    /// </summary>
    /// <param name="generalid"></param>
    /// <param name="progress"></param>
    private void SetAchieveProgress(string generalid, int progress) {
        // Only a strictly higher value is stored and marked as changed: with a best of 3, a new
        // value of 2 leaves progress at 3 and records nothing.
        for (var i = 0; i < _achStatisticList.Count; i++) {
            if (_achStatisticList[i].ID == generalid) { // 有相同的 GeneralID 的成就存在了
                if (_achStatisticList[i].Progress < progress) {
                    _achStatisticList[i].SetProgress(progress);
                    UpdateCurFightChangeList(generalid, _achStatisticList[i]);
                }
                return;
            }
        }
        Debug.LogError("SetAchieveProgress ERROR : " + generalid);
    }

    /// <summary>
    /// 添加某个成就的进度
    /// </summary>
    /// <param name="generalid"></param>
    /// <param name="factor"></param>
    /// <returns></returns>
    private int AddAchieveProgress(string generalid, int factor = 1) {
        // Marks the statistic as changed, then adds factor and returns the new total; an unknown
        // ID logs an error, returns 0 and changes nothing.
        for (var i = 0; i < _achStatisticList.Count; i++) {
            if (_achStatisticList[i].ID == generalid) {
                UpdateCurFightChangeList(generalid, _achStatisticList[i]);
                return _achStatisticList[i].AddProgress(factor);
            }
        }
        Debug.LogError("AddAchieveProgress ERROR : " + generalid);
        return 0;
    }

    /// <summary>
    /// State keys use the config ID, e.g. 12 gives "AchievementState_12". Progress keys use the
    /// statistic ID, e.g. "4_0" gives "AchievementProgress_4_0", so tiers sharing a statistic share
    /// one progress key.
    /// </summary>
    private const string KEY_FMT_STATE = "AchievementState_{0}";
    private const string KEY_FMT_PROGRESS = "AchievementProgress_{0}";
    private bool LoadAchievementState(uint id) {
        var key = string.Format(KEY_FMT_STATE, id);
        // A missing key reads as not completed, and a missing progress key as 0, so a fresh
        // install starts with every tier open and all progress at zero.
        if (UnityEngine.PlayerPrefs.HasKey(key)) {
            return UnityEngine.PlayerPrefs.GetInt(key) == 1;
        }
        return false;
    }
    private void SaveAchievementState(uint id, bool state) {
        var key = string.Format(KEY_FMT_STATE, id);
        UnityEngine.PlayerPrefs.SetInt(key, state ? 1 : 0);
    }

    private int LoadAchievementProgress(string generalid) {
        var key = string.Format(KEY_FMT_PROGRESS, generalid);
        if (UnityEngine.PlayerPrefs.HasKey(key)) {
            return UnityEngine.PlayerPrefs.GetInt(key);
        }
        return 0;
    }
    private void SaveAchievementProgress(string generalid, int progress) {
        var key = string.Format(KEY_FMT_PROGRESS, generalid);
        UnityEngine.PlayerPrefs.SetInt(key, progress);
    }
}
