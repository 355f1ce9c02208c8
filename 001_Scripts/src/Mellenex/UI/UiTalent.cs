/*
 * Talent window registered on the UI layer that binds no child components.
 */
using TEngine;
using UnityEngine.UI;

namespace Mellenex.UI
{
    [Window(UILayer.UI)]
    class UiTalent : UIWindow
    {
        #region 脚本工具生成的代码
        protected override void ScriptGenerator()
        {
        }

        #endregion
    }
}
