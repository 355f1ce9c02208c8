/*
 * Declares a HudItemBase subclass for the buff icon list, with an entry that takes a buff id.
 */
using UnityEngine;
using TEngine;
using Mellenex.Api;
using GameConfig;

namespace Mellenex.UI
{
    /// <summary>
    /// buff图标列表UI组件
    /// </summary>
    public class HudBuffIconBar : HudItemBase
    {
        public void AddBuffIcon(int buffId)
        {
        }
    }
}
