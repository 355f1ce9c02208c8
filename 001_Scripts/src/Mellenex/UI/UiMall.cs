/*
 * Mall window on the standard UI layer that finds the m_btnAdBuy button by name and wires its
 * click to OnClickAdBuyBtn.
 */
using TEngine;
using UnityEngine.UI;

namespace Mellenex.UI
{
    [Window(UILayer.UI)]
    class UiMall : UIWindow
    {
        #region 脚本工具生成的代码
        private UnityEngine.UI.Button m_btnAdBuy;

        protected override void ScriptGenerator()
        {
            m_btnAdBuy = FindChildComponent<Button>("m_btnAdBuy");
            m_btnAdBuy.onClick.AddListener(OnClickAdBuyBtn);
        }

        #endregion

        private void OnClickAdBuyBtn()
        {
        }
    }
}
