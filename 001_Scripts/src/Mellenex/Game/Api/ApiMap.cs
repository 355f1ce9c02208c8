/*
 * Keeps a single current map instance. LoadMapAsync stores the map name, gets the prefab instance
 * from ApiSource and passes the completion callback to the instance's MapGenerateHandler.
 * ReleaseMap returns that instance to ApiSource under the stored name and clears the fields.
 * Dispose only resets the stored IDs and the object reference.
 */
using System.Threading.Tasks;
using Mellenex.Api;
using GameBase;
using TEngine;
using UnityEngine;

namespace Mellenex.Game.Api
{
    public class ApiMap : Singleton<ApiMap>
    {
        public int mCurMapID = -1;
        public int mCurMapLevel = -1;
        public GameObject mMapObj;
        public string mMapName { get; set; }

        protected override void Init()
        {
            InitModel();
        }

        public override void Dispose()
        {
            DisposeModel();
        }

        /// <summary>
        /// The method contains no await, so it runs synchronously. If GetModel returns null it logs
        /// and returns, and mapLoadedCallback is never invoked, though mMapName has already been
        /// set.
        /// </summary>
        public static async Task LoadMapAsync(string mapName , System.Action mapLoadedCallback)
        {
            Instance.mMapName = mapName;
            Instance.mMapObj = ApiSource.GetModel(mapName);
            if (Instance.mMapObj == null)
            {
                Log.Error("加载地图预制体失败");
                return;
            }
            Instance.mMapObj.GetComponent<MapGenerateHandler>().RunMapGraph(mapLoadedCallback);
        }

        public static void ReleaseMap()
        {
            // Returns early when the singleton is not valid or no map is held, so repeated calls
            // do nothing.
            if (!IsValid || Instance.mMapObj == null)
            {
                return;
            }

            // mMapName is the same key that was passed to GetModel, so the instance goes back to
            // the pool it came from.
            ApiSource.RecycleModel(Instance.mMapName, Instance.mMapObj);
            Instance.mMapObj = null;
            Instance.mMapName = "";
            Log.Info($"释放地图成功");
        }

        #region 数据模型控制

        protected void InitModel()
        {
        }

        protected void DisposeModel()
        {
            mCurMapID = -1;
            mCurMapLevel = -1;
            mMapObj = null;
        }

        #endregion
    }
}
