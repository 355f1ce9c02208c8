/*
 * Holds one entity's attribute items keyed by attribute id and creates each item on first access,
 * so setting, modifying, reading and dirty-marking work for any id.
 */
using System.Collections.Generic;

namespace Mellenex.Api
{
    public class AttrContainer
    {
        public Dictionary<int, AttrDataItem> mData;
        public int mEntityId;

        public void Init()
        {
            mData = new Dictionary<int, AttrDataItem>();
        }

        public void Dispose()
        {
            mData.Clear();
            mEntityId = 0;
        }

        /// <summary>
        /// A new item starts from its configured default. For a derived id it starts dirty, so its
        /// first read runs the formula.
        /// </summary>
        AttrDataItem GetAttrDataItem(int id)
        {
            if (!mData.ContainsKey(id))
            {
                mData[id] = new AttrDataItem(id, this);
            }
            return mData[id];
        }

        public void SetAttr(int id, float value)
        {
            GetAttrDataItem(id).SetValue(value);
        }

        public void ModAttr(int id, float value)
        {
            GetAttrDataItem(id).ModValue(value);
        }

        public float GetAttr(int id)
        {
            return GetAttrDataItem(id).GetValue();
        }

        public void SetDirty(int id)
        {
            GetAttrDataItem(id)?.SetDirty();
        }
    }
}
