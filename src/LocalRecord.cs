/*
 * Stores a best score per level in PlayerPrefs, under a key built from the level number; the
 * presence of a key marks the level as unlocked.
 */
using UnityEngine;

public class LocalRecord  {

    private const string LevelPrefix = "levelstart{0}";

    /// <summary>
    /// 解锁关卡
    /// </summary>
    public static void Level_Unlock(uint lv)
    {     
        string key = string.Format(LevelPrefix, lv);
        // An existing key is left alone, so unlocking never lowers a saved score.
        if (PlayerPrefs.HasKey(key))
        {
            return;
        }
        PlayerPrefs.SetInt(key,0);
    }

    /// <summary>
    /// 保存关卡等级。
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="score"></param>
    public static void Level_SaveScore(uint lv, int score)
    {
        string level = string.Format(LevelPrefix,lv);
        // Only a higher score is written; a level with no key reads as 0 here, so a positive score
        // also creates the key.
        if (score > PlayerPrefs.GetInt(level))
        {
            PlayerPrefs.SetInt(string.Format(LevelPrefix, lv), score);
        }
    }

    /// <summary>
    /// 获取等级。
    /// </summary>
    /// <param name="lv"></param>
    public  static int Level_GetScore(uint lv)
    {
        string level = string.Format(LevelPrefix, lv);
        if (PlayerPrefs.HasKey(level))
        {
            return PlayerPrefs.GetInt(level);
        }
        // -1 marks a locked level and keeps it apart from an unlocked level with score 0.
        return -1;
    }
}
