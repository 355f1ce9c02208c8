using UnityEngine;

namespace Mellenex.Api
{
    //轨道设置
    [System.Serializable]
    public struct OrbitSetting
    {
        /// <summary>
        /// This is a value type, so changes made to a copy never reach the stored setting.
        /// </summary>
        public GameEntity owner; //发射者
        public Vector2 pos; //射击位置
        public Vector2 offset;
        public float angleRange; //角度范围
        public bool followForward; //是否跟随正向
        public float angleOffset; //角度偏移度
        public float speedDir;
        public float radius; //半径
        public float speed; //速度
        public float slerp; //球形插值
    }
}
