/*
 * Holds each config table as a list of rows keyed by a uint ID. After a table's raw fields are
 * filled, its DeserializeDataMember must run once so every row builds its typed fields before use.
 * Lookups scan the list, so each GetData call walks the rows in order.
 */
using System;
using System.Collections.Generic;

namespace Assets.Config
{
    // One table row; DeserializeDataMember fills the typed fields from the raw ones.
    [Serializable]
    public class ConfigDataBase
    {
        public uint ID;

        public virtual void DeserializeDataMember() { }
    }

    // One table, as written to Resources/Config/<row type>.bytes.
    [Serializable]
    public class ConfigBase<F> where F : ConfigDataBase
    {
        public List<F> DataList = new List<F>();

        public List<F> GetDataList()
        {
            return DataList;
        }

        public F GetData(uint id)
        {
            // Gives the first row with a matching ID, or null when none matches; a later row with
            // a duplicate ID is never returned.
            return DataList.Find(d => d.ID == id);
        }

        public void DeserializeDataMember()
        {
            foreach (var data in DataList)
            {
                data.DeserializeDataMember();
            }
        }
    }

    [Serializable]
    public class ConstStringDataConfig : ConfigBase<ConstStringData> { }

    [Serializable]
    public class LevelDataConfig : ConfigBase<LevelData>
    {
        // Stage ids are over 1000; the computer levels are 101-104.
        public uint MaxStageID
        {
            get
            {
                // Takes the largest ID of every row, computer levels included: with IDs 101-104
                // and 1001-1010 it gives 1010, and an empty table gives 0.
                uint max = 0;
                foreach (var data in DataList)
                {
                    max = Math.Max(max, data.ID);
                }
                return max;
            }
        }
    }

    [Serializable]
    public class LevelPropDataConfig : ConfigBase<LevelPropData> { }

    [Serializable]
    public class AchievementDataConfig : ConfigBase<AchievementData> { }

    [Serializable]
    public class StageAchievementDataConfig : ConfigBase<StageAchievementData> { }
}
