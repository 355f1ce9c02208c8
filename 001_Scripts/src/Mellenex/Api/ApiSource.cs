/*
 * Pools scene objects and plain objects by name so they can be reused instead of created again.
 * Model prefabs are loaded once through the resource module and cached per name. Per-name pools
 * instantiate copies of a cached prefab; on recycle a copy is unparented and moved to
 * DataManager.mHidePos. Controllers are pooled the same way, and each one is taken from the
 * ControllerBase component of a fresh instance and looked up again by its mName when recycled.
 * Battle actions are created by reflection from "Mellenex.Game." plus the action name and kept in
 * per-name queues. Dispose destroys pooled objects and roots and nulls the dictionaries, while
 * ReleaseAll empties them and keeps them allocated.
 */
using System;
using System.Collections.Generic;
using Mellenex.Game;
using Mellenex.Game.Controller;
using GameBase;
using GameConfig;
using QFramework;
using TEngine;
using UnityEngine;

namespace Mellenex.Api
{
    public partial class ApiSource : Singleton<ApiSource>
    {
        #region ControllerPool

        /// <summary>
        /// Controller name to its pool; a pool creates instances only when an allocation finds it
        /// empty.
        /// </summary>
        private Dictionary<string, SimpleObjectPool<ControllerBase>> mControllerDict;

        protected void InitControllerPool()
        {
            mControllerDict = new Dictionary<string, SimpleObjectPool<ControllerBase>>();
        }

        /// <summary>
        /// Each controller still held by a pool has its GameObject destroyed through
        /// ClearControllerPool before the dictionary is emptied and dropped.
        /// </summary>
        protected void DisposeControllerPool()
        {
            foreach (var pool in mControllerDict.Values)
            {
                pool.Clear(ClearControllerPool);
            }

            mControllerDict.Clear();
            mControllerDict = null;
        }

        private void ClearControllerPool(ControllerBase obj)
        {
            GameObject.Destroy(obj.gameObject);
        }

        /// <summary>
        /// Creates the dictionary again if it is missing, for example after DisposeControllerPool
        /// set it to null. The root given on the first call for a name is captured by the factory
        /// and used for every later instance of that name; a root passed on later calls is ignored.
        /// </summary>
        private SimpleObjectPool<ControllerBase> GetControllerPoolSafe(string controllerName,
            Transform root = null)
        {
            mControllerDict ??= new Dictionary<string, SimpleObjectPool<ControllerBase>>();
            if (!mControllerDict.TryGetValue(controllerName, out var pool))
            {
                pool = new SimpleObjectPool<ControllerBase>(() =>
                {
                    // 这里和普通的对象池不一样，新建的默认对象是新建一个游戏物体，然后获取角色挂载的控制器组件
                    GetModelAsset(controllerName, out var asset); //这里获取的是unity工程中的定义
                    // A missing asset makes the factory return null, so Allocate can hand back
                    // null; GetAoeSensor checks for that.
                    if (asset == null)
                    {
                        return null;
                    }

                    var ins = GameObject.Instantiate(asset).GetComponent<ControllerBase>();
                    ins.SetName(controllerName);
                    ins.Loaded(controllerName, root);
                    return ins;
                }, controller => { controller.SetPosition(DataManager.mHidePos); });

                mControllerDict.Add(controllerName, pool);
            }

            return pool;
        }

        /// <summary>
        /// Returns null when the controller's asset cannot be loaded.
        /// </summary>
        public static ControllerBase GetController(string controllerName, Transform root = null)
        {
            var pool = Singleton<ApiSource>.Instance.GetControllerPoolSafe(controllerName, root);
            if (pool == null) return null;
            return pool.Allocate(); // 获取到控制器实例
        }

        public static void RecycleController(ControllerBase controller)
        {
            if (controller == null) return;

            // The pool is found by controller.mName, so a controller must be recycled under the
            // name it was allocated with; an unknown name creates a new empty pool and the
            // controller goes into it.
            var pool = Singleton<ApiSource>.Instance.GetControllerPoolSafe(controller.mName);
            pool?.Recycle(controller);
        }

        #endregion

        /// <summary>
        /// InitModel creates the asset cache that the controller factories read through
        /// GetModelAsset.
        /// </summary>
        protected override void Init()
        {
            InitModel();
            InitControllerPool();
        }

        public override void Dispose()
        {
            DisposeModel();
            DisposeControllerPool();
        }

        /// <summary>
        /// Destroys pooled model instances and every root object, then empties the caches but keeps
        /// the dictionaries for further use. Controller pools, the model asset cache and the sprite
        /// cache are left as they are.
        /// </summary>
        public static void ReleaseAll()
        {
            foreach (var pool in Singleton<ApiSource>.Instance.mModlePoolDict.Values)
            {
                pool.Clear(Singleton<ApiSource>.Instance.ClearModelPool);
            }

            foreach (var root in Singleton<ApiSource>.Instance.mRootMap.Values)
            {
                GameObject.Destroy(root.gameObject);
            }

            Singleton<ApiSource>.Instance.mModlePoolDict?.Clear();
            Singleton<ApiSource>.Instance.mRootMap?.Clear();
            Singleton<ApiSource>.Instance.mList_GameEntity_Pool?.Clear();
            Singleton<ApiSource>.Instance.mList_HashSet_int_Pool?.Clear();
            Singleton<ApiSource>.Instance.mBattleActionPoolDict?.Clear();
            Singleton<ApiSource>.Instance.mActTypeCache.Clear();
            Singleton<ApiSource>.Instance.mAoeSensorDict.Clear();
        }

        public static bool GetSprite(string spriteName, out Sprite sprite)
        {
            return Singleton<ApiSource>.Instance.GetSpriteAsset(spriteName, out sprite);
        }

        public static bool GetModelAsset(string modelName, out GameObject model)
        {
            return Singleton<ApiSource>.Instance._GetModelAsset(modelName, out model);
        }

        //从对象池中获取物体，返回指定名字的游戏对象。
        public static GameObject GetModel(string modelName, Transform parent = null, bool keepWorldPosition = false)
        {
            // The object is reparented only when a parent is given. Scale is reset to one on every
            // allocation so a reused object does not keep the scale it had when it was recycled.
            var rst = Singleton<ApiSource>.Instance.GetModelPoolSafe(modelName)
                .Allocate();
            if (rst != null && parent != null)
                rst.transform.SetParent(parent, keepWorldPosition);
            if (rst != null)
                rst.transform.localScale = Vector3.one;
            return rst;
        }

        //把模型放回对象池，这是一种优化策略，用于重用游戏对象而不是每次都创建新的。
        public static void RecycleModel(string modelName, GameObject model)
        {
            // Recycle runs ModelResetMethod, which unparents the object and moves it to the hide
            // position; the name must match the one it was allocated with, or the object goes into
            // another pool.
            Singleton<ApiSource>.Instance.GetModelPoolSafe(modelName)
                .Recycle(model);
        }

        public static BattleActionBase GetBattleAction(string actionName)
        {
            return Singleton<ApiSource>.Instance.GetNewBattleAction(actionName);
        }

        public static void RecycleBattleAction(BattleActionBase action)
        {
            Singleton<ApiSource>.Instance.RecycleBattleActionToDict(action);
        }

        //从对象池中获取物体，返回指定名字的游戏对象。
        public static AoeSensor GetAoeSensor(string sensorName, Vector3 pos, Vector3 size, ECamp camp, int casterId = -1,
            float duration = 0f, bool followCasterDeath = false, Transform parent = null, float interval = 0f)
        {
            // The default -1 counts as no caster, so the call logs and returns null without
            // allocating.
            if (casterId == -1)
            {
                Log.Error("casterId is -1, can not create AoeSensor");
                return null;
            }

            // Goes through the controller pool, not the mAoeSensorDict queues. The cast yields
            // null when the asset is missing or its controller is not an AoeSensor.
            var result = GetController(sensorName) as AoeSensor;
            if (result == null)
            {
                Log.Error("AoeSensor not found : " + sensorName);
                return null;
            }
            result.Active(pos);
            result.Init(sensorName, pos, size, camp, casterId, duration, followCasterDeath, parent, interval);
            return result;
        }

        //把模型放回对象池，这是一种优化策略，用于重用游戏对象而不是每次都创建新的。
        public static void RecycleAoeSensor(AoeSensor sensor)
        {
            // Calls the sensor's own Recycle only; nothing here puts it back into a pool.
            sensor.Recycle();
        }

        #region

        /// <summary>
        /// Loaded prefab per name. A failed load is stored as null, so later lookups return false
        /// without loading again.
        /// </summary>
        private Dictionary<string, GameObject> mModelAssetDict;
        /// <summary>
        /// Per-name pools of instantiated copies of the cached prefabs.
        /// </summary>
        private Dictionary<string, SimpleObjectPool<GameObject>> mModlePoolDict;
        /// <summary>
        /// Per-name queues used only by the instance methods GetAoeSensor(name, out sensor) and
        /// RecycleAoeSensor(name, sensor).
        /// </summary>
        private Dictionary<string, Queue<AoeSensor>> mAoeSensorDict;

        private Dictionary<string, Queue<BattleActionBase>> mBattleActionPoolDict; //战斗用的技能行为
        /// <summary>
        /// Keyed by the full type name including the "Mellenex.Game." prefix; only types that
        /// resolved and passed the checks are stored.
        /// </summary>
        private Dictionary<string, Type> mActTypeCache; //技能行为类型缓存

        protected Dictionary<string, Sprite> mSpriteCache;
        /// <summary>
        /// Per-name parent objects named "Root_" plus the name, created by GetRootSafe.
        /// </summary>
        protected Dictionary<string, Transform> mRootMap;

        //一些临时集合用来做数据查找的缓存集合
        public SimpleObjectPool<List<GameEntity>> mList_GameEntity_Pool;
        public SimpleObjectPool<HashSet<int>> mList_HashSet_int_Pool;

        public void InitModel()
        {
            mModelAssetDict = new Dictionary<string, GameObject>();
            mModlePoolDict = new Dictionary<string, SimpleObjectPool<GameObject>>();
            mAoeSensorDict = new Dictionary<string, Queue<AoeSensor>>();
            mRootMap = new Dictionary<string, Transform>();
            mBattleActionPoolDict = new Dictionary<string, Queue<BattleActionBase>>();
            mActTypeCache = new Dictionary<string, Type>();
            mSpriteCache = new Dictionary<string, Sprite>();
            // The reset callback clears a list when it is recycled, so a reused list always starts
            // empty.
            mList_GameEntity_Pool = new SimpleObjectPool<List<GameEntity>>(() => { return new List<GameEntity>(); },
                data => { data.Clear(); });
            // New sets start with capacity 3 and are cleared on recycle.
            mList_HashSet_int_Pool = new SimpleObjectPool<HashSet<int>>(() => { return new HashSet<int>(3); },
                data => { data.Clear(); });
        }

        /// <summary>
        /// Pooled model instances and roots are destroyed before the dictionaries are nulled, so
        /// nothing stays reachable only through a dropped pool.
        /// </summary>
        public void DisposeModel()
        {
            foreach (var pool in mModlePoolDict.Values)
            {
                pool.Clear(ClearModelPool);
            }

            foreach (var root in mRootMap.Values)
            {
                GameObject.Destroy(root.gameObject);
            }

            mModelAssetDict?.Clear();
            mModelAssetDict = null;
            mModlePoolDict?.Clear();
            mModlePoolDict = null;
            mRootMap?.Clear();
            mRootMap = null;
            mList_GameEntity_Pool?.Clear();
            mList_GameEntity_Pool = null;
            mList_HashSet_int_Pool?.Clear();
            mList_HashSet_int_Pool = null;
            mBattleActionPoolDict?.Clear();
            mBattleActionPoolDict = null;
            mActTypeCache.Clear();
            mActTypeCache = null;
            mSpriteCache.Clear();
            mSpriteCache = null;
            mAoeSensorDict?.Clear();
            mAoeSensorDict = null;
        }

        #endregion

        #region Sensor

        /// <summary>
        /// Reuses a queued sensor when the queue has one. Otherwise it takes a new instance from
        /// the model pool, parented under the per-name root. It returns false when that instance
        /// has no AoeSensor component.
        /// </summary>
        public bool GetAoeSensor(string sensorName, out AoeSensor sensor)
        {
            sensor = null;
            if (!mAoeSensorDict.TryGetValue(sensorName, out var queue))
            {
                queue = new Queue<AoeSensor>(1);
                // The queue is created on first request, which is what lets RecycleAoeSensor later
                // accept sensors of this name.
                mAoeSensorDict.Add(sensorName, queue);
            }

            if (queue.Count > 0)
            {
                sensor = queue.Dequeue();
                return true;
            }

            var go = GetModel(sensorName, GetRootSafe(sensorName));
            sensor = go.GetComponent<AoeSensor>();
            return sensor != null;
        }

        public void RecycleAoeSensor(string sensorName, AoeSensor sensor)
        {
            // Only names already requested through GetAoeSensor have a queue; a sensor under any
            // other name is logged and not pooled. The reset unparents it from its root and moves
            // it to the hide position.
            if (mAoeSensorDict.TryGetValue(sensorName, out var queue))
            {
                queue.Enqueue(sensor);
                ModelResetMethod(sensor.gameObject);
            }
            else
            {
                Log.Error("ApiAoeSensor 回收AoeSensor失败 : sensorName = " + sensorName);
            }
        }

        #endregion

        #region 资源AssetModel

        /// <summary>
        /// A null or empty name returns false and caches nothing.
        /// </summary>
        protected bool _GetModelAsset(string modelName, out GameObject model)
        {
            model = null;
            if (string.IsNullOrEmpty(modelName))
            {
                return false;
            }

            //使用缓存
            if (!mModelAssetDict.TryGetValue(modelName, out model))
            {
                model = GameModule.Resource.LoadAsset<GameObject>(modelName);
                mModelAssetDict.Add(modelName, model);
            }

            return model != null;
        }

        protected SimpleObjectPool<GameObject> GetModelPoolSafe(string modelName)
        {
            // Returns null after DisposeModel has nulled the dictionary.
            if (mModlePoolDict == null) return null;
            if (!mModlePoolDict.TryGetValue(modelName, out var pool))
            {
                pool = new SimpleObjectPool<GameObject>(() =>
                {
                    // A missing asset makes the factory return null.
                    return _GetModelAsset(modelName, out var model) ? GameObject.Instantiate(model) : null;
                }, ModelResetMethod);

                mModlePoolDict[modelName] = pool;
            }

            return mModlePoolDict[modelName];
        }

        /// <summary>
        /// Shared reset for recycled models and sensors: detach from any parent, then move to the
        /// hide position.
        /// </summary>
        protected void ModelResetMethod(GameObject model)
        {
            model.transform.SetParent(null);
            model.transform.position = DataManager.mHidePos;
        }

        protected void ClearModelPool(GameObject obj)
        {
            GameObject.Destroy(obj);
        }

        #endregion
        
        /// <summary>
        /// Roots are created lazily, one per name, and kept until ReleaseAll or DisposeModel
        /// destroys them.
        /// </summary>
        protected static Transform GetRootSafe(string effectName)
        {
            if (Singleton<ApiSource>.Instance.mRootMap.ContainsKey(effectName))
            {
                return Singleton<ApiSource>.Instance.mRootMap[effectName];
            }

            var root = new GameObject("Root_" + effectName).transform;
            Singleton<ApiSource>.Instance.mRootMap.Add(effectName, root);
            return root;
        }

        #region TEMP战斗行为相关

        private const string ActionNameErrorMessage =
            "ApiBattle.AddAction Action name cannot be empty or whitespace.  [{0}]";

        private const string MissingTypeErrorMessage = "ApiBattle.AddAction 无法找到类型'{0}'。请检查类名和命名空间是否正确。";
        public   const string TypeLoadExceptionMessage = "ApiBattle.AddAction Type '{0}' could not be loaded.";
        public   const string TypeNotInheritMessage = "ApiBattle.AddAction Type '{0}' does not inherit from BattleActionBase.";
        public   const string ArgumentExceptionMessage = "ApiBattle.AddAction 参数异常: {0}";
        public   const string InstanceCreationExceptionMessage = "ApiBattle.AddAction 实例化异常 Failed to create instance of {0}: {1}";

        /// <summary>
        /// A queued instance is reused first. Otherwise the type is resolved from "Mellenex.Game."
        /// plus the name; for example "Fireball" becomes "Mellenex.Game.Fireball". Type.GetType
        /// with a name that is not assembly-qualified searches only the calling assembly and the
        /// core library. Failed lookups are not cached, so they are tried again and logged on every
        /// call.
        /// </summary>
        public BattleActionBase GetNewBattleAction(string actionName)
        {
            if (string.IsNullOrWhiteSpace(actionName))
            {
                Log.Error(ActionNameErrorMessage, actionName);
                return null;
            }

            // A reused action had Recycle called when it was queued and still keeps its mSelfName
            // from creation.
            if (mBattleActionPoolDict.TryGetValue(actionName, out var queue) && queue != null && queue.Count > 0)
            {
                return queue.Dequeue();
            }


            var fullName = "Mellenex.Game." + actionName;
            if (!mActTypeCache.TryGetValue(fullName, out var actType))
            {
                try
                {
                    actType = Type.GetType(fullName);
                    if (actType == null)
                    {
                        // Throwing here sends both failure cases through the catch blocks below,
                        // which log and return null.
                        throw new TypeLoadException(string.Format(TypeLoadExceptionMessage, fullName));
                    }

                    if (!typeof(BattleActionBase).IsAssignableFrom(actType))
                    {
                        throw new ArgumentException(string.Format(TypeNotInheritMessage, fullName));
                    }

                    // 缓存到字典
                    mActTypeCache[fullName] = actType;
                }
                // 当试图动态加载一个类型（Class）但该类型无法被找到时，会抛出此异常。
                catch (TypeLoadException e)
                {
                    Log.Error(MissingTypeErrorMessage, fullName, e.Message);
                    return null;
                }
                // 当传递给方法的参数无效（例如 null）时，会抛出此异常。
                catch (ArgumentException e)
                {
                    Log.Error(ArgumentExceptionMessage, e.Message);
                    return null;
                }
            }


            try
            {
                // 创建实例
                var instance = Activator.CreateInstance(actType) as BattleActionBase;
                instance.mSelfName = actionName;
                return instance;
            }
            catch (Exception e)
            {
                Log.Error(InstanceCreationExceptionMessage, actType, e.Message);
                return null;
            }
        }

        /// <summary>
        /// Calls action.Recycle before queueing it. The queue for mSelfName is created on first
        /// recycle, so it is independent of whether GetNewBattleAction ever found one.
        /// </summary>
        public void RecycleBattleActionToDict(BattleActionBase action)
        {
            if (action == null) return;
            action.Recycle();
            if (mBattleActionPoolDict.TryGetValue(action.mSelfName, out var queue) && queue != null)
            {
                queue.Enqueue(action);
            }
            else
            {
                queue = new Queue<BattleActionBase>();
                queue.Enqueue(action);
                mBattleActionPoolDict[action.mSelfName] = queue;
            }
        }

        #endregion
    }
}
