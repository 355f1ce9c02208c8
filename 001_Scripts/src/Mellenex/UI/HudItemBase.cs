/*
 * Base for HUD elements built on ControllerBase. Loading binds child widgets through
 * ScriptGenerator first. Then, when mSyncPosition is true, it adds the item to ApiJobCenter's
 * HudItemBase list. Recycle removes the item from that list before the base recycle. Subclasses
 * override UpdatePosition to refresh mPosition.
 */
using UnityEngine;
using TEngine;

using Mellenex.Api;
using GameConfig;
using Mellenex.Game;
using Mellenex.Game.Controller;
using System;

namespace Mellenex.UI
{
    public class HudItemBase : ControllerBase
    {
        /// <summary>
        /// Yields null when the transform is not a RectTransform.
        /// </summary>
        public RectTransform rectTransform => transform as RectTransform;
        public T FindChildComponent<T>(string path) where T : Component
        {
            return rectTransform.FindChildComponent<T>(path);
        }
        public T FindChildComponent<T>(Transform trans, string path) where T : Component
        {
            return trans.FindChildComponent<T>(path);
        }
        public Action<HudItemBase> mRecycleAction;
        /// <summary>
        /// Read in both Loaded and Recycle, so an override should return a constant to keep
        /// registration and removal paired.
        /// </summary>
        protected virtual bool mSyncPosition => true;
        public override void Loaded(string name, Transform root = null)
        {
            ScriptGenerator();
            if(mSyncPosition)
                ApiJobCenter.AddHudItemBaseJobItem(this);
            base.Loaded(name, root);
        }
        public override void Recycle()
        {
            if(mSyncPosition)
                ApiJobCenter.RemoveHudItemBaseJobItem(this);
            base.Recycle();
        }
        protected virtual void ScriptGenerator()
        { }
        public Vector3 mPosition { get; protected set; }
        public virtual void UpdatePosition()
        {}
    }
}
