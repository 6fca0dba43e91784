/*
 * Plays stage-achievement effects and sounds during a fight, one at a time. Initialize sorts
 * config rows into per-type slots, with GoalMaster keeping one row per Param. ShowEffect(type,
 * param) picks a row and queues it, and the queue plays its head, advancing when that effect's
 * Play callback fires. TriggerEnter clears the queue and the HitMaster threshold at each round.
 */
using System;
using System.Collections.Generic;
using Achievement;
using UnityEngine;

public class StageAchieveManager : Singleton<StageAchieveManager> {
    private Transform _effectRoot;
    private const string EFFECT_PATH = "Effect/StageAchieve/{0}";
    private Dictionary<string, StageAchEffect> _effectObjs;

    private StageAchievementData _luckeyBallData;
    private StageAchievementData _tragicBallData;
    private StageAchievementData _hitMasterData;
    private List<StageAchievementData> _goalMasterData;

    private List<StageAchievementData> _showList;

    /// <summary>
    /// Threshold multiplier: with a HitMaster Param of 5, the effect shows at 5 exchanges, then 10,
    /// then 15, and resets to 5 on TriggerEnter.
    /// </summary>
    private int showHitMasterNum = 1;

    public void Initialize() {
        // A root path lookup; the object must exist and be active when Initialize runs, because
        // Find returns null otherwise and .transform would then throw.
        _effectRoot = GameObject.Find("/FightRoot/StageAchEffects").transform;
        _effectObjs = new Dictionary<string, StageAchEffect>();

        _showList = new List<StageAchievementData>();
        _goalMasterData = new List<StageAchievementData>();
        var allData = Singleton<ConfigManager>.Instance.StageAchievementData.GetDataList();
        for (var i = 0; i < allData.Count; i++) {
            // For the single-slot types, a later row overwrites an earlier one, so the last row
            // wins; rows of any other type are ignored.
            switch (allData[i].Type) {
                case (int)EStageAchieveType.LuckeyBall:
                    _luckeyBallData = allData[i];
                    break;
                case (int)EStageAchieveType.TragicBall:
                    _tragicBallData = allData[i];
                    break;
                case (int)EStageAchieveType.GoalMaster:
                    _goalMasterData.Add(allData[i]);
                    break;
                case (int)EStageAchieveType.HitMaster:
                    _hitMasterData = allData[i];
                    break;
            }
        }
    }

    /// <summary>
    /// Each effect asset is created once under the effect root and reused for every later show.
    /// </summary>
    private StageAchEffect GetEffect(string name) {
        if (_effectObjs.ContainsKey(name)) {
            return _effectObjs[name];
        }
        var obj = ResourceManager.Instance.Load<GameObject>(string.Format(EFFECT_PATH, name));
        var effect = CommonFunction.InstantiateObject<StageAchEffect>(obj, _effectRoot);
        _effectObjs.Add(name, effect);
        return effect;
    }

    private void ShowEffect(string sound, string effect, Action callback) {
        if (!ConfigParse.StringIsNull(sound)) {
            SoundManager.Instance.PlayerSound(sound, 0.8F, SoundManager.ESourcePointType.None);
        }
        var obj = GetEffect(effect);
        obj.Play(callback);
    }

    /// <summary>
    /// Playback starts only when the queue was empty; otherwise the running chain reaches the new
    /// item.
    /// </summary>
    private void AddToShowList(StageAchievementData data) {
        _showList.Add(data);
        if (_showList.Count == 1) {
            ShowEffect();
        }
    }

    /// <summary>
    /// The head stays in the list while it plays, which is why a count of 1 in AddToShowList means
    /// idle; the callback removes it and plays the next.
    /// </summary>
    private void ShowEffect() {
        if (_showList.Count > 0) {
            var data = _showList[0];
            ShowEffect(data.SoundAsset, data.EffectAsset, delegate {
                if (_showList.Count > 0) {
                    _showList.RemoveAt(0);
                    ShowEffect();
                }
            });
        }
    }

    public void ShowEffect(EStageAchieveType type, int param = 0) {
        switch (type) {
            case EStageAchieveType.LuckeyBall:
                AddToShowList(_luckeyBallData);
                break;
            case EStageAchieveType.TragicBall:
                AddToShowList(_tragicBallData);
                break;
            case EStageAchieveType.GoalMaster:
                // Runs under 2 show nothing. Otherwise only a row whose Param equals the run
                // length exactly is used: with rows 2, 3 and 5, a run of 3 shows row 3 and a run
                // of 4 shows nothing.
                if (param < 2) {
                    return;
                }
                for (var i = 0; i < _goalMasterData.Count; i++) {
                    if (_goalMasterData[i].Param == param) {
                        AddToShowList(_goalMasterData[i]);
                        break;
                    }
                }
                break;
            case EStageAchieveType.HitMaster:
                // Shows once per multiple of Param: a count of 6 with Param 5 and multiplier 2
                // returns early, because 6 is below 10.
                if (param < showHitMasterNum * _hitMasterData.Param) {
                    return;
                }
                AddToShowList(_hitMasterData);
                showHitMasterNum++;
                break;
        }
    }

    /// <summary>
    /// The trigger value is not read; any call resets the threshold and drops pending effects.
    /// </summary>
    public void TriggerEnter(EAchievementTrigger trigger) {
        showHitMasterNum = 1;
        _showList.Clear();
    }
}
