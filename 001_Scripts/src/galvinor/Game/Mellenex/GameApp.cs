using GameLogic;
using Mellenex;
using TEngine;

/// <summary>
/// 热更入口：TEngine 加载热更程序集后调用 Entrance
/// </summary>
public class GameApp : GameBase.Singleton<GameApp>
{
    public static void Entrance(object[] objects)
    {
        Log.Info("GameApp Entrance");
        Instance.StartGameLogic();
    }

    private void StartGameLogic()
    {
        GameModule.Procedure.StartProcedure<OnEnterGameAppProcedure>();
        BehaviourSingleton<MellenexFramework>.Instance.Init();
    }
}
