/*
 * Runs the props of one match: permanent props placed at the start, timed props spawned at random
 * intervals, and the commands those props start. Initialize registers Update with the Scheduler,
 * spawns every permanent prop and builds one SpawnTimer per timed prop ID; each Update ticks the
 * FightUpdater and every timer, spawning a prop whenever a timer fires. Props and commands draw
 * IDs from one shared counter and are found again by ID. Removed props go through RecycleProp,
 * which waits for the prop's own Clear callback before pooling it, and GetProp reuses a pooled
 * prop of the same type before instantiating a prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Fight.Props
{
    public class PropContainer
    {
        /// <summary>
        /// Shared by props and commands; IDs start at 1 and only grow, so a prop and a command
        /// never get the same ID.
        /// </summary>
        int _allocatedID;

        public FightUpdater Updater;
        /// <summary>
        /// 道具管理
        /// </summary>
        public List<PropBase> PropList = new List<PropBase>();
        public List<PropCommandBase> PropCommands = new List<PropCommandBase>();

        Transform _propRoot;

        /// <summary>
        /// 回收道具
        /// </summary>
        List<PropBase> _recylceProps = new List<PropBase>();
        /// <summary>
        /// 生成计时器
        /// </summary>
        private List<SpawnTimer> _spawnTimerList = new List<SpawnTimer>();

        LevelData _curLevelData;

        public PropContainer(Transform propRoot)
        {
            _allocatedID = 0;
            _propRoot = propRoot;

            PropList = new List<PropBase>();

            Updater = new FightUpdater();
        }

        /*------------------操作--------------------*/
        /// <summary>
        /// 游戏开始时调用
        /// </summary>
        /// <param name="levelData"></param>
        public void Initialize(LevelData levelData)
        {
            //放到scheduler
            Scheduler.Instance.AddUpdator(Update);

            _curLevelData = levelData;
            /*--------------永久道具----------------*/
            //马上生成永久道具
            var foreverPropCount = levelData.ForeverPropIDs.Count;
            for (int i = 0; i < foreverPropCount; i++)
            {
                SpawnForeverProp(levelData.ForeverPropIDs[i]);
            }
            /*-----------------可到期-------------*/
            //启动生成计时器，并生成道具，之后进入循环
            var terminablePropCount = levelData.TerminablePropIDs.Count;
            for (int i = 0; i < terminablePropCount; i++)
            {
                // Each timer starts counting when built, so a timed prop first appears after its
                // first random interval, not at once.
                _spawnTimerList.Add(new SpawnTimer(levelData.TerminablePropIDs[i]));
            }
                
        }

        /// <summary>
        /// Only unhooks Update; props, commands and timers stay until Clear is called.
        /// </summary>
        public void Uninitialize()
        {
            Scheduler.Instance.RemoveUpdator(Update);
        }

        /// <summary>
        /// 注册道具
        /// </summary>
        /// <param name="prop"></param>
        public void RegisterProp(PropBase prop)
        {
            //赋值ID
            prop.ID = ++_allocatedID;
            PropList.Add(prop);
        }

        /// <summary>
        /// 注销道具，要是一次性(可到期)的,则回收，死亡特效由道具自己来处理
        /// </summary>
        /// <param name="prop"></param>
        public void RemoveProp(PropBase prop)
        {
            int id = prop.ID;
            // The loop stops at the first match, so it stays valid after RemoveAt; a prop that
            // isn't in the list is not recycled.
            for (int i = 0; i < PropList.Count; i++)
            {
                if (PropList[i].ID == id)
                {
                    var tProp = PropList[i];
                    PropList.RemoveAt(i);

                    RecycleProp(tProp);
                    break;
                }
            }
        }
        /// <summary>
        ///清除同类的command，
        ///增加command
        /// </summary>
        /// <param name="command"></param>
        public void AddCommand(PropCommandBase command)
        {
            command.ID = ++_allocatedID;
            command.SetContainer(this);
            // The same-kind check runs before the new command is added, so the new command is
            // never cleared by its own arrival.
            ClearSameTpyeCommand(command.PropType, command.EffectTarget);
            PropCommands.Add(command);
            command.Execute();
        }

        /// <summary>
        /// 注销Command
        /// </summary>
        /// <param name="command"></param>
        public void RemoveCommand(PropCommandBase command)
        {
            int id = command.ID;
            for (int i = PropCommands.Count - 1; i >= 0; i--)
            {
                if (PropCommands[i].ID == id)
                {
                    PropCommands.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// 结束之前影响一致的操作
        /// </summary>
        /// <param name="type"></param>
        /// <param name="target"></param>
        void ClearSameTpyeCommand(EPropType type, EPropEffectTarget target)
        {
            // Only the first matching command gets Clear; it stays in PropCommands unless its own
            // Clear takes it out.
            for (int i = 0; i < PropCommands.Count; i++)
            {
                if (PropCommands[i].IsSameKindCommand(type, target))
                {
                    PropCommands[i].Clear();
                    break;
                }
            }
        }

        /* --------------工具操作-----------------*/
        /// <summary>
        /// 生成一直存在的道具
        /// </summary>
        /// <param name="propid"></param>
        void SpawnForeverProp(uint propid)
        {
            LevelPropData data = Singleton<ConfigManager>.Instance.LevelPropData.GetData(propid);
            var prop = GetProp(data);
            prop.SetData(this, true, data.EffectValue, data.EffectDuration, 0,  data.mPosRect1, data.mPosRect2);
            RegisterProp(prop);
        }

        void SpawnTerminableProp(LevelPropData data)
        {
            //超过最大数量时，取消当前最先创建的道具
            int count = PropList.Count - _curLevelData.ForeverPropIDs.Count;
            PropBase tempProp = null;
            // Timed props are counted as the list size minus the number of permanent IDs; for
            // example 2 permanent IDs and 5 props in the list give 3, and with
            // MaxTerminablePropCount 3 the oldest timed prop is taken out.
            if (count >= _curLevelData.MaxTerminablePropCount)
            {
                // Add appends and RemoveAt keeps the rest in order, so the first non-permanent
                // entry is the oldest timed prop.
                for (int i = 0; i < PropList.Count; i++)
                {
                    if (!PropList[i].IsForever)
                    {
                        tempProp = PropList[i];
                        PropList.RemoveAt(i);
                        break;
                    }
                }
            }

            // The new prop is built inside the callback, so it appears only after the displaced
            // prop finishes clearing; with nothing displaced, RecycleProp runs the callback at
            // once.
            RecycleProp(tempProp, 
                () =>
                {
                    var prop = GetProp(data);
                    prop.SetData(this, false, data.EffectValue, data.EffectDuration, data.PropLifeTime,  data.mPosRect1, data.mPosRect2);
                    RegisterProp(prop);
                });
            
        }

        /// <summary>
        /// 获取道具
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        PropBase GetProp(LevelPropData data)
        {
            //检查回收池中是否有该种类的物体
            for (int i = 0; i < _recylceProps.Count; i++)
            {
                // Pooled props are matched by PropType alone, and the caller resets the reused one
                // through SetData.
                if(_recylceProps[i].PropType == data.mPropType)
                {
                    var p = _recylceProps[i];
                    _recylceProps.RemoveAt(i);

                    return p;
                }
            }

            // With no pooled match, a new instance is made from the prefab named by AssetName and
            // placed under the props root.
            var obj = MonoSingleton<ResourceManager>.Instance.Load<GameObject>(string.Format("Prefabs/Fight/Props/{0}", data.AssetName));
            return CommonFunction.InstantiateObject<PropBase>(obj,_propRoot);
        }

        /// <summary>
        /// 回收道具
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="callback">道具清除结束后回调</param>
        void RecycleProp(PropBase prop, System.Action callback = null)
        {
            if (prop == null)
            {
                if (callback != null)
                {
                    callback();
                }

                return;
            }
            //停止道具
            prop.Clear(()=>
            {
                // Pooling happens inside Clear's callback, so a prop still playing its exit is
                // never handed out again.
                _recylceProps.Add(prop);
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public bool IsPlayer2Freezing()
        {
            for(int i = 0; i < PropCommands.Count; i++)
            {
                if(PropCommands[i].PropType == EPropType.PlayerFreezing &&
                                         PropCommands[i].EffectTarget == EPropEffectTarget.Player2)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 更新生成计时
        /// </summary>
        public void Update()
        {
            // Runs every frame through the Scheduler once Initialize has registered it.
            Updater.Update();

            for (int i = 0; i < _spawnTimerList.Count; i++)
            {
                _spawnTimerList[i].Update();

                if (_spawnTimerList[i].CanSpawn)
                {
                    // A fired timer spawns one prop and then draws a fresh random interval.
                    SpawnTerminableProp(_spawnTimerList[i].Data);
                    //刷新计时器
                    _spawnTimerList[i].ResetTimer();
                }
            }
        }

        /// <summary>
        /// 游戏结束时调用
        /// </summary>
        public void Clear(bool clearForeverProp)
        {
            // Walking from the end keeps indices valid while entries are removed; with
            // clearForeverProp false the permanent props stay where they are.
            for (int i = PropList.Count - 1; i >= 0; i--)
            {
                var prop = PropList[i];
                if (!clearForeverProp && prop.IsForever)
                {
                    continue;
                }
                PropList.RemoveAt(i);
                RecycleProp(prop);
            }

            ClearCommand();

            // Every spawn timer is dropped, so no timed prop spawns again until Initialize builds
            // new timers.
            for (int i = _spawnTimerList.Count - 1; i >= 0; i--)
            {
                _spawnTimerList.RemoveAt(i);
            }
        }

        public void ClearCommand()
        {
            // Walking from the end keeps the loop valid even if a command's Clear takes it out of
            // PropCommands.
            for (int i = PropCommands.Count - 1; i >= 0; i--)
            {
                PropCommands[i].Clear();
            }
        }

        /// <summary>
        /// 生成计时器
        /// </summary>
        private class SpawnTimer
        {
            public LevelPropData Data;
            /// <summary>
            /// 是否创建
            /// </summary>
            public bool CanSpawn;
            /// <summary>
            /// 当前时间
            /// </summary>
            float _timer;
            /// <summary>
            /// 创建时间
            /// </summary>
            float _spawnTime;

            bool _startTimer;
            public SpawnTimer(uint propid)
            {
                Data = Singleton<ConfigManager>.Instance.LevelPropData.GetData(propid);
                ResetTimer();
            }

            public void ResetTimer()
            {
                _timer = 0;
                // Random.Range over floats can return either bound; for example with
                // RefreshTimerMin 5 and RefreshTimerMax 10 a draw of 7.3 fires the timer once
                // _timer reaches 7.3 seconds.
                _spawnTime = UnityEngine.Random.Range(Data.RefreshTimerMin, Data.RefreshTimerMax);

                _startTimer = true;
                CanSpawn = false;
            }

            public void Update()
            {
                // After firing, the timer stops counting until ResetTimer, so CanSpawn stays true
                // until the container reads it.
                if(!_startTimer)
                {
                    return;
                }
                _timer += Time.deltaTime;

                if(_timer >= _spawnTime)
                {
                    CanSpawn = true;
                    _startTimer = false;
                }
            }
        }
    }
}
