/*
 * Procedure state that runs the base procedure entry when entered and then only writes a debug log
 * line, adding no other work.
 */
using Cysharp.Threading.Tasks;
using GameConfig;
using TEngine;
using UnityEngine;
using ProcedureOwner = TEngine.IFsm<TEngine.IProcedureManager>;



namespace GameLogic
{
    public class OnEnterGameAppProcedure : ProcedureBase
    {
        protected override void OnEnter(ProcedureOwner procedureOwner)
        {
            base.OnEnter(procedureOwner);
     
            Log.Debug("OnEnter GameApp Procedure");

        }
    }
}
