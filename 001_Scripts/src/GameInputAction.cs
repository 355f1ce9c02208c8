/*
 * Builds the sixteen player input actions by name and exposes them through the PlayerActions
 * wrapper, which enables them, disables them and wires them to an IPlayerActions handler. The
 * order of mPlayerActionNames is the contract: Move reads index 0, and SetCallbacks pairs each
 * action with the handler method at the same index.
 */
using System;
using UnityEngine.InputSystem;

// 输入动作表（GameInputAction.inputactions 生成）：Player 动作表
public class GameInputAction : IDisposable
{
    /// <summary>
    /// Reordering or inserting a name shifts every index, so the callbacks array in SetCallbacks
    /// and the Move index must change with it.
    /// </summary>
    private static readonly string[] mPlayerActionNames =
    {
        "Move", "Attack1", "Attack2", "Down", "Down_combo", "Jump", "Left", "Left_combo", "Right", "Right_combo",
        "Skill1", "Skill2", "Skill3", "Skill4", "Up", "Up_combo"
    };

    private readonly InputAction[] m_PlayerActions;

    public GameInputAction()
    {
        // Actions are created with only a name; no bindings are added here.
        m_PlayerActions = Array.ConvertAll(mPlayerActionNames, name => new InputAction(name));
    }

    /// <summary>
    /// A new struct is returned on each access, but every one wraps the same action array.
    /// </summary>
    public PlayerActions Player => new PlayerActions(this);

    public void Dispose()
    {
        // Dispose only disables the actions.
        Player.Disable();
    }

    public struct PlayerActions
    {
        private readonly GameInputAction m_Wrapper;

        public PlayerActions(GameInputAction wrapper)
        {
            m_Wrapper = wrapper;
        }

        public InputAction Move => m_Wrapper.m_PlayerActions[0];

        public void Enable()
        {
            foreach (var action in m_Wrapper.m_PlayerActions)
            {
                action.Enable();
            }
        }

        public void Disable()
        {
            foreach (var action in m_Wrapper.m_PlayerActions)
            {
                action.Disable();
            }
        }

        /// <summary>
        /// Each handler is attached to started, performed and canceled, so it must read the
        /// callback phase to tell them apart. Calling this twice attaches every handler twice.
        /// </summary>
        public void SetCallbacks(IPlayerActions instance)
        {
            Action<InputAction.CallbackContext>[] callbacks =
            {
                instance.OnMove, instance.OnAttack1, instance.OnAttack2, instance.OnDown, instance.OnDown_combo,
                instance.OnJump, instance.OnLeft, instance.OnLeft_combo, instance.OnRight, instance.OnRight_combo,
                instance.OnSkill1, instance.OnSkill2, instance.OnSkill3, instance.OnSkill4, instance.OnUp, instance.OnUp_combo
            };
            for (int i = 0; i < callbacks.Length; i++)
            {
                var action = m_Wrapper.m_PlayerActions[i];
                action.started += callbacks[i];
                action.performed += callbacks[i];
                action.canceled += callbacks[i];
            }
        }
    }

    public interface IPlayerActions
    {
        void OnMove(InputAction.CallbackContext context);
        void OnAttack1(InputAction.CallbackContext context);
        void OnAttack2(InputAction.CallbackContext context);
        void OnDown(InputAction.CallbackContext context);
        void OnDown_combo(InputAction.CallbackContext context);
        void OnJump(InputAction.CallbackContext context);
        void OnLeft(InputAction.CallbackContext context);
        void OnLeft_combo(InputAction.CallbackContext context);
        void OnRight(InputAction.CallbackContext context);
        void OnRight_combo(InputAction.CallbackContext context);
        void OnSkill1(InputAction.CallbackContext context);
        void OnSkill2(InputAction.CallbackContext context);
        void OnSkill3(InputAction.CallbackContext context);
        void OnSkill4(InputAction.CallbackContext context);
        void OnUp(InputAction.CallbackContext context);
        void OnUp_combo(InputAction.CallbackContext context);
    }
}
