using UnityEngine;

/// <summary>
/// Assets are created from the Create &gt; Mellenex &gt; GameSetting menu; every reference to one
/// asset shares its values.
/// </summary>
[CreateAssetMenu(fileName = "MellenexGameSetting", menuName = "Mellenex/GameSetting")]
public class MellenexGameSetting : ScriptableObject
{
    /// <summary>
    /// 默认伤害层级
    /// </summary>
    public LayerMask mDefaultAtkLayer;

    /// <summary>
    /// 是否启动job计算
    /// </summary>
    public bool mUseJob;

    /// <summary>
    /// 关闭伤害飘字
    /// </summary>
    public bool mNoDmgText;

    /// <summary>
    /// 启动实体链接系统
    /// </summary>
    public bool mUseEntityLink;

    /// <summary>
    /// 启动buff log系统
    /// </summary>
    public bool mBuffSystemLog;

    /// <summary>
    /// 启动测试模式
    /// </summary>
    public bool mTestMode;
}
