/*
 * States of snap progress: no target, target set, moving and finished.
 */
namespace GameLogic
{
#region Enum

    public enum SnapStatus
    {
        NoTargetSet, //没有设置目标
        TargetHasSet, //目标已经设置
        SnapMoving, //正在移动
        SnapMoveFinish, //移动完成
    }

#endregion

#region Other Enum

#endregion
}
