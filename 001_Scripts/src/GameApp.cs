/*
 * Starts the game once the hot-update assembly calls Entrance. It creates persistent cameras,
 * starts the entry procedure, adds the resident ad object and GM panel, and initialises the
 * framework last.
 */
using GameLogic;
using Mellenex;
using TEngine;
using UnityEngine;
using Cinemachine;

/// <summary>
/// 热更入口：TEngine 加载热更程序集后调用 Entrance
/// </summary>
public class GameApp : GameBase.Singleton<GameApp>
{
    /// <summary>
    /// The objects passed in are not used; Instance supplies the single GameApp that runs the
    /// startup.
    /// </summary>
    public static void Entrance(object[] objects)
    {
        Log.Info("GameApp Entrance");
        Instance.StartGameLogic();
    }

    private void StartGameLogic()
    {
        // 场景里的主相机与虚拟相机（没有场景，这里建）
        Object.DontDestroyOnLoad(new GameObject("Main Camera", typeof(Camera), typeof(CinemachineBrain)) { tag = "MainCamera" });
        Object.DontDestroyOnLoad(new GameObject("CM vcam1", typeof(CinemachineVirtualCamera)));
        GameModule.Procedure.StartProcedure<OnEnterGameAppProcedure>();
        // 场景中常驻的对象：广告、GM 面板
        new GameObject("TaptapAd").AddComponent<TaptapAd>();
        Object.DontDestroyOnLoad(Object.Instantiate(GameModule.Resource.LoadAsset<GameObject>("GmPanel")));
        BehaviourSingleton<MellenexFramework>.Instance.Init();
    }
}
