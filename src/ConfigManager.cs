/*
 * Loads the game's configuration tables from binary resources at startup. Each public field holds
 * one table, filled by LoadConfig. For a table type T with row type F, LoadConfig reads the
 * TextAsset at Config/ followed by F's full type name, runs BinaryFormatter over its bytes, then
 * calls DeserializeDataMember on the result before returning it.
 */
using Assets.Config;

using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class ConfigManager:Singleton<ConfigManager>
{
    public ConstStringDataConfig ConstStringData;
    public LevelDataConfig LevelData;
    public LevelPropDataConfig LevelPropData;

    public AchievementDataConfig AchievementData;
    public StageAchievementDataConfig StageAchievementData;

    /// <summary>
    /// 从Resources加载配置文件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="F"></typeparam>
    /// <returns></returns>
    private static T LoadConfig<T,F>() where T : ConfigBase<F> where F : ConfigDataBase
    {
        string spath = typeof(F).ToString();
        spath = string.Format("Config/{0}", spath);

        //打开文件
        IFormatter formatter = new BinaryFormatter();

        var asset = Resources.Load<TextAsset>(spath);
        // A missing resource makes asset null and throws here.
        Stream stream = new MemoryStream(asset.bytes);
        T tmp = (T)formatter.Deserialize(stream);
        stream.Close();
        tmp.DeserializeDataMember();
        return tmp;
    }

    /// <summary>
    /// 从流加载配置文件，
    /// 如果流为空会返回NULL
    /// </summary>
    private static T LoadConfig<T, F>(Stream stream) where T:ConfigBase<F> where F:ConfigDataBase
    {
        if (stream == null)
        {
            return null;
        }

        //打开文件
        IFormatter formatter = new BinaryFormatter();
        // The stream is closed here although the caller passed it in, so the caller can't use it
        // afterwards.
        T tmp = (T)formatter.Deserialize(stream);
        stream.Close();
        tmp.DeserializeDataMember();
        return tmp;
    }

    /// <summary>
    /// PropContainer reads LevelPropData from this singleton, and Main calls this before
    /// FightManager, SkinManager and the achievement managers initialize.
    /// </summary>
    public void LoadConfig()
    {
        ConstStringData = LoadConfig<ConstStringDataConfig, ConstStringData>();
        LevelData = LoadConfig<LevelDataConfig, LevelData>();
        LevelPropData = LoadConfig<LevelPropDataConfig, LevelPropData>();

        AchievementData = LoadConfig<AchievementDataConfig, AchievementData>();
        StageAchievementData = LoadConfig<StageAchievementDataConfig, StageAchievementData>();
    }
}
