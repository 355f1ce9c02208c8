/*
 * Binds the HUD panel's four root RectTransforms by child name when the window's ScriptGenerator
 * runs. HP bars spawned by the panel are parented under m_rectRootHpBar.
 */
using UnityEngine;
using Mellenex.Api;
using GameConfig;
using TEngine;

namespace Mellenex.UI
{
    public partial class UiHudPanel
    {
        #region 脚本工具生成的代码
        private UnityEngine.RectTransform m_rectRootHpBar;
        private UnityEngine.RectTransform m_rectRootDmgTex;
        private UnityEngine.RectTransform m_rectHideNode;
        private UnityEngine.RectTransform m_rectMask;
        protected override void ScriptGenerator()
        {
            m_rectRootHpBar = FindChildComponent<UnityEngine.RectTransform>("m_rectRootHpBar");
            m_rectRootDmgTex = FindChildComponent<UnityEngine.RectTransform>("m_rectRootDmgTex");
            m_rectHideNode = FindChildComponent<UnityEngine.RectTransform>("m_rectHideNode");
            m_rectMask = FindChildComponent<UnityEngine.RectTransform>("m_rectMask");
        }
        #endregion
    }
}
