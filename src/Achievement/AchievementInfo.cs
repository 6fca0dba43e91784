/*
 * Defines the statistic ID format "type_scoreLimit", the per-tier AchievementInfo wrapper and the
 * AchStatistic counter. Each AchievementInfo holds a reference to one AchStatistic, so every tier
 * sharing that statistic reads the same live Progress. AchievementTool's keys all use score limit
 * 0, so triggers that use them reach only statistics created with ScoreLimit 0.
 */
using System;
using Achievement;

namespace Achievement {
    public static class AchievementTool {
        /// <summary>
        /// Joins the two ints with an underscore: (4, 0) gives "4_0". AchStatistic.ID is built the
        /// same way, so this and the manager's lookups agree.
        /// </summary>
        public static string GetAchStatisticID(int achieveType, int scoreLimit) {
            return string.Format("{0}_{1}", achieveType, scoreLimit);
        }

        /// <summary>
        /// Each key is computed once when AchievementTool is first used and names the ScoreLimit-0
        /// statistic for that event type.
        /// </summary>
        public static string HitCountKey = GetAchStatisticID((int) EAchievementType.HitCount, 0);
        public static string GoalCountKey = GetAchStatisticID((int) EAchievementType.GoalCount, 0);

        public static string FirstBloodKey = GetAchStatisticID((int) EAchievementType.FirstBlood, 0);
        public static string LuckeyBallKey = GetAchStatisticID((int) EAchievementType.LuckeyBall, 0);
        public static string TragicBallKey = GetAchStatisticID((int) EAchievementType.TragicBall, 0);
        public static string GoalMasterKey = GetAchStatisticID((int) EAchievementType.GoalMaster, 0);
        public static string FreezingGoalKey = GetAchStatisticID((int) EAchievementType.FreezingGoal, 0);
        public static string HitMasterKey = GetAchStatisticID((int) EAchievementType.HitMaster, 0);
    }

    public class AchievementInfo {
        /// <summary>
        /// A shared reference, so Progress always reflects the latest counter value for this
        /// statistic.
        /// </summary>
        private AchStatistic _statistic;    // 引用
        public uint ID { get { return Data.ID; } }
        public AchievementData Data;
        /// <summary>
        /// Copied from the statistic's ID at construction and used to group tiers that share one
        /// statistic.
        /// </summary>
        public string GeneralID;
        public int Progress { get { return _statistic.Progress; } }

        /// <summary>
        /// Set by the manager; it is stored and saved independently of Progress.
        /// </summary>
        public bool IsCompleted;

        public AchievementInfo(AchievementData data, AchStatistic m) {
            Data = data;
            _statistic = m;
            GeneralID = m.ID;
        }
    }

    public class AchStatistic {
        public int Progress { get; private set; }

        private string _id;
        /// <summary>
        /// Built on first read and then cached; changing AchieveType or ScoreLimit after that read
        /// leaves ID unchanged.
        /// </summary>
        public string ID {
            get {
                if (string.IsNullOrEmpty(_id)) {
                    _id = AchievementTool.GetAchStatisticID(AchieveType, ScoreLimit);
                }
                return _id;
            }
        }

        public int AchieveType;
        public EAchievementType EAchieveType;
        public int ScoreLimit;
        public int UID;
        /// <summary>
        /// A process-wide counter, incremented by both constructors, so each instance gets a
        /// distinct UID within a run.
        /// </summary>
        private static int allocID = 0;

        public AchStatistic(int type, int scorelimit) {
            UID = ++allocID;
            AchieveType = type;
            EAchieveType = (EAchievementType) type;
            ScoreLimit = scorelimit;
        }

        public AchStatistic(EAchievementType type, int scorelimit) {
            UID = ++allocID;
            AchieveType = (int)type;
            EAchieveType = type;
            ScoreLimit = scorelimit;
        }

        /// <summary>
        /// Compares the raw int type and the exact ScoreLimit, the same pair that forms ID, so the
        /// manager uses it as the identity test when reusing statistics.
        /// </summary>
        public bool IsEqual(int type, int scoreDelta) {
            if (AchieveType == type && ScoreLimit == scoreDelta) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 比分条件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="scoreDelta"></param>
        /// <returns></returns>
        public bool ConditionSatisfy(EAchievementType type, int scoreDelta) {
            // ScoreLimit 0 acts as a wildcard for the margin: with type FixedScore, limit 0
            // matches margins 3 or -1, while limit 2 matches only 2.
            if (EAchieveType != type) {
                return false;
            }
            if (ScoreLimit == 0 || ScoreLimit == scoreDelta) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Overwrites with no comparison; the callers in the manager enforce keep-the-maximum rules
        /// themselves.
        /// </summary>
        public void SetProgress(int factor = 0) {
            Progress = factor;
        }

        /// <summary>
        /// Returns the updated total so callers can read it without a second property access.
        /// </summary>
        public int AddProgress(int factor = 1) {
            Progress += factor;
            return Progress;
        }
    }
}
