/*
 * Turns move input into the local player's InputSignal.Dmove and its run or idle animation. Move
 * values arrive either from the Player action map's OnMove callback or from the EvtInputMove game
 * event, and both go through InputMove. The action map and the event listener are set up in the
 * constructor and released in TearDown.
 */
using Entitas;
using Mellenex.Game;
using Mellenex.Api;
using TEngine;
using UnityEngine;
using UnityEngine.InputSystem;

public class InputSignalSystem : IExecuteSystem, ITearDownSystem, GameInputAction.IPlayerActions
{
    readonly GameContext context;
    readonly IGroup<GameEntity> group;
    GameInputAction m_BattleInputActions;
    public InputSignalSystem(Contexts contexts) 
    {
        context = contexts.game;
        m_BattleInputActions = new GameInputAction();
        m_BattleInputActions.Player.SetCallbacks(this);
        m_BattleInputActions.Player.Enable();
        group = context.GetGroup(GameMatcher.AllOf(GameMatcher.Local, GameMatcher.InputSignal).NoneOf(GameMatcher.Death, GameMatcher.FallDown));
        GameEvent.AddEventListener<Vector2>(MellenexEvtId.EvtInputMove, InputMove);
    }
    /// <summary>
    /// Does nothing per frame; input is pushed in through the callback and the event instead.
    /// </summary>
    public void Execute()
    {
    }

    public void TearDown()
    {
        m_BattleInputActions.Player.Disable();
        m_BattleInputActions.Dispose();
        GameEvent.RemoveEventListener<Vector2>(MellenexEvtId.EvtInputMove, InputMove);
    }

    /// <summary>
    /// Applies one move value to every local input entity that is not dead or fallen. The animation
    /// changes only on a switch between zero and non-zero, so turning from one direction to another
    /// keeps "run". entity.view is read without a hasView check, so these entities need a View
    /// whenever the value changes.
    /// </summary>
    private void InputMove(Vector2 value)
    {
        foreach (var entity in group.GetEntities())
        {
            if (entity.inputSignal.Dmove != value)
            {
                var actor = entity.view.Value;
                if (entity.inputSignal.Dmove == Vector2.zero && value != Vector2.zero)
                {
                    actor.PlayAnim("run");
                }
                else if (entity.inputSignal.Dmove != Vector2.zero && value == Vector2.zero)
                {
                    actor.PlayAnim("idle");
                }
            }
            entity.inputSignal.Dmove = value;

        }
    }
    public void OnMove(InputAction.CallbackContext context)
    {
        var value = context.ReadValue<Vector2>();        
        InputMove(value);
    }
    /// <summary>
    /// Only movement is handled; the remaining IPlayerActions callbacks are empty.
    /// </summary>
    public void OnAttack1(InputAction.CallbackContext context) { }
    public void OnAttack2(InputAction.CallbackContext context) { }
    public void OnDown(InputAction.CallbackContext context) { }
    public void OnDown_combo(InputAction.CallbackContext context) { }
    public void OnJump(InputAction.CallbackContext context) { }
    public void OnLeft(InputAction.CallbackContext context) { }
    public void OnLeft_combo(InputAction.CallbackContext context) { }
    public void OnRight(InputAction.CallbackContext context) { }
    public void OnRight_combo(InputAction.CallbackContext context) { }
    public void OnSkill1(InputAction.CallbackContext context) { }
    public void OnSkill2(InputAction.CallbackContext context) { }
    public void OnSkill3(InputAction.CallbackContext context) { }
    public void OnSkill4(InputAction.CallbackContext context) { }
    public void OnUp(InputAction.CallbackContext context) { }
    public void OnUp_combo(InputAction.CallbackContext context) { }
}
