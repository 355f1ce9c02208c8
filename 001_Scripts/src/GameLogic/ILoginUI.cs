using TEngine;

namespace GameLogic
{
    /// <summary>
    /// 登录处理事件
    /// </summary>
    [EventInterface(EEventGroup.GroupUI)]
    public interface ILoginUI
    {
        /// <summary>
        /// 登录成功
        /// </summary>
        void OnRoleLogin(bool isReconnect);
        /// <summary>
        /// 登录退出成功
        /// </summary>
        void OnRoleLoginOut();
    }
}
