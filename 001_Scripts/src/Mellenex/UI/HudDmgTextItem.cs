/*
 * Floating damage or jump text shown at a world position. The panel sets the text and position,
 * then calls Active. OnActive places the item at that position plus a fixed offset, rolls random
 * X/Y values from the anim config and raises DataManager.mCurDamageTextNum, which the panel checks
 * against its cap. From load to dispose the item sits in ApiJobCenter's damage-text list rather
 * than the base position-sync list. End recycles it, and OnRecycle lowers the count again.
 */
using Mellenex.Api;
using Mellenex.Game;
using GameConfig;
using System;
using TEngine;
using TMPro;
using UnityEngine;
namespace Mellenex.UI
{
    public class HudDmgTextItem : HudItemBase
    {
        protected Vector3 mOffset = new Vector3(0, 0, -30);
        /// <summary>
        /// False keeps HudItemBase from adding this item to the generic position-sync job list.
        /// </summary>
        protected override bool mSyncPosition => false;

        TextMeshPro _text;
        /// <summary>
        /// Finds the first TextMeshPro under this object on first access and reuses it afterwards.
        /// </summary>
        TextMeshPro mText => _text == null ? (_text = GetComponentInChildren<TextMeshPro>()) : _text;
        public GameLogic.PopTextAnimConfig mConfig;
        public Transform mAnimRoot;
        public float mScalePlus;
        public float mRuntime;
        public float mRunningRandomX { get; private set; }
        public float mRunningRandomY { get; private set; }
        protected override void OnLoaded()
        {
            ApiJobCenter.AddHudDmgTextJobItem(this);
        }
        protected override void OnDispose()
        {
            ApiJobCenter.RemoveHudDmgTextJobItem(this);
        }
        protected override void OnActive()
        {
            mRuntime = 0;
            // Placement reads mPosition, so SetWorldPosition must run before Active; a hit at
            // (1,2,0) puts the text at (1,2,-30).
            transform.position = mPosition + mOffset;
            Play();
            // Paired with the decrement in OnRecycle, so the count tracks how many texts are
            // active at once.
            DataManager.mCurDamageTextNum++;
        }
        protected override void OnRecycle()
        {
            mRuntime = 0;
            DataManager.mCurDamageTextNum--;
        }
        public void SetText(string text)
        {
            mText.text = text;
        }
        [ContextMenu("Play")]
        public void Play()
        {
            mRuntime = 0;
            transform.localScale = Vector3.one;
            // Each play draws fresh values in [-mRandomX, mRandomX] and [-mRandomY, mRandomY],
            // exposed read-only to outside code.
            mRunningRandomX = UnityEngine.Random.Range(-mConfig.mRandomX, mConfig.mRandomX);
            mRunningRandomY = UnityEngine.Random.Range(-mConfig.mRandomY, mConfig.mRandomY);
        }
        public void End()
        {
            Recycle();
        }
        public void SetWorldPosition(Vector3 pos)
        {
            mPosition = pos;
        }
    }
}
