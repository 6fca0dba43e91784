/*
 * A prop made of child teleport gates that moves a ball from the gate it enters to the other gate.
 * SetData rebuilds the gate list from the child transforms, places the first two children at the
 * two given rects and fades every sprite in. Clear fades them out and only then runs the base
 * Clear, so the container's recycle callback waits for the fade. EnterGate and OutGate share
 * outGateID, which blocks new teleports until the ball has left the gate it was sent to.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Fight.Props
{
    public class TransGateGroup : PropBase
    {
        List<TransGate> gates = new List<TransGate>();

        /// <summary>
        /// 所有的精灵
        /// </summary>
        protected SpriteRenderer[] mSpriteList;
        protected Tweener[] mSpriteTweener;
        /// <summary>
        /// 还原精灵颜色
        /// </summary>
        protected Color mEmptyColor;

        int outGateID = -1;

        public override void SetData(PropContainer container, bool isforever, float effectValue,
            float duration, float lifeTime, Rect pos1,Rect pos2)
        {
            base.SetData(container, isforever, effectValue, duration, lifeTime, pos1,pos2);

            InitGateGroup(pos1, pos2);
            // Renderers and the tween array are gathered on first use only; a pooled group keeps
            // them.
            if (mSpriteList == null)
            {
                mSpriteList = gameObject.GetComponentsInChildren<SpriteRenderer>();
                mSpriteTweener = new Tweener[mSpriteList.Length];
                mEmptyColor = new Color(1, 1, 1, 0);
            }

            AppearAnimEntity();
        }

        public override void Clear(System.Action callback)
        {
            DisappearAnimEntity(() =>
            {
                base.Clear(callback);
            });
        }

        private void InitGateGroup(Rect pos1, Rect pos2)
        {
            // A pooled group starts over: no gates from its last use, no exit pending.
            gates.Clear();
            outGateID = -1;
            for(int i = 0; i < transform.childCount; i++)
            {
                var gate = transform.GetChild(i).GetComponent<TransGate>();
                if(gate != null)
                {
                    // IDs are the child index plus one, so they start at 1 and never equal -1, the
                    // value meaning no exit is pending.
                    gate.ID = i + 1;
                    gates.Add(gate);
                    gate.TGroup = this;
                }
            }

            SetPos(transform.GetChild(0), pos1);
            SetPos(transform.GetChild(1), pos2);
        }

        public void EnterGate(int gateId, Rigidbody2D rig)
        {
            //，球刚传送过去之后，在传送门里，因此在回到原传送门前将传送门关闭，避免一直来回传送
            if (outGateID != -1)
            {
                return;
            }

            // With two gates, entering gate 1 sets outGateID to 2 and queues a TransGateCommand to
            // gate 2's position; the ball then lands in gate 2, whose EnterGate returns early
            // until OutGate(2) clears the mark.
            for (int i = 0; i < gates.Count; i++)
            {
                if(gateId != gates[i].ID)
                {
                    outGateID = gates[i].ID;
                    mContainer.AddCommand(new TransGateCommand(rig, rig.GetComponent<SpriteRenderer>(),
                        gates[i].transform.position, TransComplete));
                }
            }
        }

        /// <summary>
        /// 标记当前关闭的传送门
        /// </summary>
        public void OutGate(int gateId, Rigidbody2D rig)
        {
            //标记之前进入的传送门的结束状态
            if (outGateID == gateId)
            {
                outGateID = -1;
            }
        }

        /// <summary>
        /// Passed to each TransGateCommand as its completion callback; a timed group ends its life
        /// after one teleport, a permanent one stays.
        /// </summary>
        void TransComplete()
        {
            if (!IsForever)
            {
                EndLife();
            }
        }

        /// <summary>
        /// 传送门出现
        /// </summary>
        private void AppearAnimEntity()
        {
            gameObject.SetActive(true);

            for (int i = 0; i < mSpriteList.Length; i++)
            {
                // Sprites start fully transparent, alpha 0 with white RGB, and fade in over 0.1 seconds.
                mSpriteList[i].color = mEmptyColor;
                mSpriteTweener[i] = mSpriteList[i].DOFade(1.0f, 0.1f).SetEase(Ease.Linear);
            }
        }

        /// <summary>
        /// 传送门淡出
        /// </summary>
        private void DisappearAnimEntity(System.Action callback)
        {
            for (int i = 0; i < mSpriteTweener.Length; i++)
            {
                // Fades still running are killed first so they can't work against the fade-out.
                if (mSpriteTweener[i] != null && mSpriteTweener[i].IsPlaying())
                {
                    mSpriteTweener[i].Kill();
                }
            }

            for (int i = 0; i < mSpriteList.Length; i++)
            {
                mSpriteTweener[i] = mSpriteList[i].DOFade(0.0f, 0.1f).SetEase(Ease.Linear);
            }

            // Completion is hooked on the first tween only, since all fades last the same 0.1
            // seconds; the group needs at least one sprite so that element 0 exists.
            mSpriteTweener[0].OnComplete(() =>
            {
                gameObject.SetActive(false);
                callback();
            });
        }
    }
}
