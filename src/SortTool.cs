/*
 * Comparison for sorting achievements: higher SettlementUIPriority comes first, and ties are
 * ordered by ascending ID.
 */
using System;

public static class SortTool {

    public static int AchievementInfo_ByPriority(Achievement.AchievementInfo a1, Achievement.AchievementInfo a2)
    {
        int ret = a2.Data.SettlementUIPriority.CompareTo(a1.Data.SettlementUIPriority);
        if (ret == 0)
        {
            ret = a1.ID.CompareTo(a2.ID);
        }
        return ret;
    }
}
