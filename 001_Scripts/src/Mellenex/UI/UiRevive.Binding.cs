/*
 * Binds the revive button and countdown label under the Image child, and wires the button click to
 * OnClickAdReviveBtn when ScriptGenerator runs.
 */
namespace Mellenex.UI
{
    internal partial class UiRevive : TEngine.UIWindow
    {
        private UnityEngine.UI.Button m_btnAdRevive;
        private TMPro.TextMeshProUGUI m_tmpCountdown;

        #region 脚本工具生成的代码
        protected override void ScriptGenerator()
        {
            m_btnAdRevive = FindChildComponent<UnityEngine.UI.Button>("Image/m_btnAdRevive");
            m_tmpCountdown = FindChildComponent<TMPro.TextMeshProUGUI>("Image/m_tmpCountdown");
            m_btnAdRevive.onClick.AddListener(OnClickAdReviveBtn);
        }

        #endregion
    }
}
