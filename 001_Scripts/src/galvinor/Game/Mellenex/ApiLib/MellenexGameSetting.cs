using UnityEngine;

namespace Mellenex
{
    /// <summary>
    /// 游戏设置（Assets/AssetRaw/Settings/MellenexGameSetting）
    /// </summary>
    [CreateAssetMenu(fileName = "MellenexGameSetting", menuName = "Mellenex/GameSetting")]
    public class MellenexGameSetting : ScriptableObject
    {
        //关闭伤害飘字
        public bool mNoDmgText;
        //移动系统使用 Jobs
        public bool mUseJob;
        //Buff 系统日志
        public bool mBuffSystemLog;
    }
}
