namespace Fight
{
    public static class FightCommon
    {
        public static bool IsBall(string name)
        {
            return name == "ball";
        }

        public static bool IsSingleOrStage(EGameType type)
        {
            return type == EGameType.Single || type == EGameType.Stage;
        }

        /// <summary>
        /// Stage 1005 is level 5.
        /// </summary>
        public static uint GetLevelNum(uint id)
        {
            return id % 1000;
        }

        public static bool IsLevelUnlock(uint id)
        {
            return LocalRecord.Level_GetScore(id) >= 0;
        }

        /// <summary>
        /// 3 stars when the other side scored at most 2, 2 at most 4, else 1.
        /// </summary>
        public static int GetStarByScore(int score, int other)
        {
            return other <= 2 ? 3 : other <= 4 ? 2 : 1;
        }
    }
}
