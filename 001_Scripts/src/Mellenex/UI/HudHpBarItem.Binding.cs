/*
 * Binds the HP bar's child widgets by hierarchy path and hooks the slider's value-change listener.
 * HudItemBase.Loaded runs ScriptGenerator, so these fields are filled at load.
 */
using UnityEngine;
using Mellenex.Api;
using GameConfig;
using TEngine;
using Unity.Mathematics;

namespace Mellenex.UI
{
    public partial class HudHpBarItem
    {
        #region 脚本工具生成的代码
        private UnityEngine.UI.Slider m_sliderHp;
        private TMPro.TextMeshProUGUI m_tmpLeval;
        private TMPro.TextMeshProUGUI m_tmpHp;
        protected override void ScriptGenerator()
        {
            m_sliderHp = FindChildComponent<UnityEngine.UI.Slider>("m_sliderHp");
            // The level label sits under a LevelMark child, so its path includes that parent.
            m_tmpLeval = FindChildComponent<TMPro.TextMeshProUGUI>("LevelMark/m_tmpLeval");
            m_tmpHp = FindChildComponent<TMPro.TextMeshProUGUI>("m_tmpHp");
            m_sliderHp.onValueChanged.AddListener(OnSliderHpChange);
        }
        #endregion
    }
}
