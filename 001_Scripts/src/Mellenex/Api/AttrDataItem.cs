/*
 * Holds one attribute's value for one container. Plain attributes are written with SetValue or
 * ModValue, which then mark and recompute the attributes named in their configured influence list
 * and fire the registered change callback. Derived attributes ignore those writes and are
 * recomputed through ApiAttr.DoCaclu on the first read after being marked dirty, which also fires
 * the callback.
 */
using TEngine;
using UnityEngine;

namespace Mellenex.Api
{
    public class AttrDataItem
    {
        public int mId { get; private set; }
        public string mName { get; private set; }
        public float mValue { get; private set; }
        public float mOldValue { get; private set; }
        public int mGroup { get; private set; }
        public AttrContainer mContainer;

        /// <summary>
        /// Starts true so a derived item computes on its first read.
        /// </summary>
        public bool mDirty { get; private set; } = true;
        private string[] mInfluence;
        private GameConfig.Attr mCnf;
        private bool mIsHandled;
        private bool mHasAction;

        public AttrDataItem(int id, AttrContainer container)
        {
            this.mId = id;
            if(!ApiCfg.GetAttrConfig(id, out mCnf))
            {
                Log.Error($"AttrDataItem init error 获取属性配置失败 id={id}");
                return;
            }
            mName = mCnf.AttrName;
            mValue = mCnf.DefaultVal;
            mContainer = container;
            mInfluence = mCnf.Influence;
            // An influence list holding a single empty string means none. It becomes null so that
            // DoInfluence returns early.
            if (mInfluence.Length == 1 && mInfluence[0].Equals(string.Empty))
            {
                mInfluence = null;
            }
            mIsHandled = ApiAttr.IsHandled(mId);
            mHasAction = ApiAttr.IsHasAction(mId);
        }

        public void SetValue(float value)
        {
            if (mIsHandled)
            {
                return;
            }
            mOldValue = mValue;
            mValue = value;
            DoInfluence();
            // SetValue passes on new minus old. ModValue instead passes the requested amount even
            // when clamping cuts it: value 5, Min 0 and a modify of -8 give 0 with a change of -8.
            DoValueAction(mOldValue, mValue, mValue - mOldValue);

        }

        public void ModValue(float value)
        {
            if (mIsHandled)
            {
                return;
            }
            mOldValue = mValue;
            mValue = Mathf.Max(mValue + value, mCnf.Min);
            DoInfluence();
            DoValueAction(mOldValue, mValue, value);
        }

        public float GetValue()
        {
            if(mIsHandled && mDirty)
            {
                mOldValue = mValue;
                mValue = ApiAttr.DoCaclu(mId, mContainer);
                mDirty = false;
                DoValueAction(mOldValue, mValue, mValue - mOldValue);
            }
            return mValue;
        }

        public void SetDirty()
        {
            mDirty = true;
        }

        private void DoInfluence()
        {
            if(mInfluence == null)
            {
                return;
            }

            foreach( var influenceId in mInfluence)
            {
                // Each name is mapped to an id through EGameAttrId._map, marked dirty, then read
                // at once, so the dependent attribute recomputes now and its own callback fires.
                mContainer.SetDirty(GameConfig.EGameAttrId._map[influenceId]);
                mContainer.GetAttr(GameConfig.EGameAttrId._map[influenceId]);
            }
        }

        private void DoValueAction(float oldValue, float newValue, float dt)
        {
            if (!mHasAction)
            {
                return;
            }
            ApiAttr.DoValueAction(ApiWorld.GetEntityByCreationIndex(mContainer.mEntityId), this, oldValue, newValue, dt);
        }
    }
}
