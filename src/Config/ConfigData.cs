/*
 * Row types for the config tables. Each keeps its raw serialized columns, and those that override
 * DeserializeDataMember derive typed copies marked NonSerialized, so the copies are not written
 * back to the table. The derived fields keep their defaults until the owning table's
 * DeserializeDataMember runs.
 */
using System;
using System.Collections.Generic;
using Achievement;
using Assets.Config;
using Fight.Props;
using UnityEngine;

[Serializable]
public class ConstStringData : ConfigDataBase
{
    public string Text_CN;
    public string Text_EN;
}

[Serializable]
public class LevelData : ConfigDataBase
{
    public float AISpeed;
    public float AIIncrease;
    public string ForeverProps;     // LevelPropData ids, e.g. "4,5"
    public string TerminableProps;
    public int MaxTerminablePropCount;
    public string TableName;        // prefab Prefabs/Fight/<TableName>

    [NonSerialized]
    public List<uint> ForeverPropIDs;
    [NonSerialized]
    public List<uint> TerminablePropIDs;

    public override void DeserializeDataMember()
    {
        // An empty or "null" cell gives an empty list rather than null, so callers can loop over
        // it without a check; a malformed number makes uint.Parse throw.
        ForeverPropIDs = ConfigParse.ParseUIntList(ForeverProps);
        TerminablePropIDs = ConfigParse.ParseUIntList(TerminableProps);
    }
}

[Serializable]
public class LevelPropData : ConfigDataBase
{
    public int PropType;
    public string AssetName;        // prefab Prefabs/Fight/Props/<AssetName>
    public float EffectValue;
    public float EffectDuration;
    public float PropLifeTime;
    public float RefreshTimerMin;
    public float RefreshTimerMax;
    public string PosRect1;         // "x,y,w,h": a prop is placed at x..w, y..h
    public string PosRect2;

    [NonSerialized]
    public EPropType mPropType;
    [NonSerialized]
    public Rect mPosRect1;
    [NonSerialized]
    public Rect mPosRect2;

    public override void DeserializeDataMember()
    {
        mPropType = (EPropType)PropType;
        // An empty or "null" cell leaves the rect all zero; "1,2,3,4" gives x 1, y 2, width 3 and
        // height 4.
        mPosRect1 = ConfigParse.ParseRect(PosRect1);
        mPosRect2 = ConfigParse.ParseRect(PosRect2);
    }
}

[Serializable]
public class AchievementData : ConfigDataBase
{
    public int Type;
    public int ScoreLimit;
    public int Param;
    public int SettlementUIPriority;
    public string Icon;
    public string Name_CN;
    public string Name_EN;
    public string Desc_CN;
    public string Desc_EN;

    [NonSerialized]
    public EAchievementType mType;

    public override void DeserializeDataMember()
    {
        // The cast keeps the raw number, so Type must equal an EAchievementType value for mType to
        // name one.
        mType = (EAchievementType)Type;
    }
}

[Serializable]
public class StageAchievementData : ConfigDataBase
{
    public int Type;                // EStageAchieveType
    public int Param;
    public string SoundAsset;       // Sound/<SoundAsset>
    public string EffectAsset;      // Effect/StageAchieve/<EffectAsset>
}
