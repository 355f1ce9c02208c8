/*
 * Runs the attached ScriptGraph map generator. When it finishes, the handler sets the camera
 * border, calls the caller's callback and sends OnMapLoaded. With mSkipGenerate set, that finish
 * step runs at once without generating.
 */
using System.Collections.Generic;
using Mellenex.Api;
using UnityEngine;
using UnityEngine.Serialization;
using TEngine;

namespace Mellenex.Game
{
    [RequireComponent(typeof(InsaneScatterbrain.ScriptGraph.ScriptGraphRunner))]
    public class MapGenerateHandler : MonoBehaviour
    {
        public bool mSkipGenerate;
        private InsaneScatterbrain.ScriptGraph.ScriptGraphRunner mGraphRunner;
        public PolygonCollider2D mCameraBorder;
        
        private System.Action mOnMapLoaded;

        void Start()
        {
        }

        public void RunMapGraph(System.Action onMapLoaded)
        {
            mOnMapLoaded = onMapLoaded;
            DataManager.mCurMapHandler = this;
            // The skip path calls the finish handler synchronously, so the callback runs before
            // RunMapGraph returns.
            if (mSkipGenerate)
            {
                OnGraphProcessed(null);
                return;
            }

            mGraphRunner = GetComponent<InsaneScatterbrain.ScriptGraph.ScriptGraphRunner>();
            if (mGraphRunner == null)
            {
                Log.Error("ScriptGraphRunner not found!");
                // Returns without calling the callback, so a caller waiting on it is never
                // notified.
                return;
            }

            mGraphRunner.OnProcessed += OnGraphProcessed;
            mGraphRunner.OnProgress += OnGraphProgress;
            mGraphRunner.RunAsync();
        }

        private void OnGraphProcessed(IReadOnlyDictionary<string, object> dictionary)
        {
            Log.Info("Map generated!");
            
            if (mCameraBorder != null)
            {
                ApiCamera.SetCameraBorder(mCameraBorder);
            }

            mOnMapLoaded?.Invoke();
            
            // Sent after the callback, and carries a fixed (50, 50, 0) vector.
            GameEvent.Send(MellenexEvtId.OnMapLoaded, new Vector3(50, 50));
        }

        void OnDestroy()
        {
            // Unsubscribes only when a runner was fetched and generation was not skipped.
            if (mSkipGenerate || mGraphRunner == null) return;
            mGraphRunner.OnProcessed -= OnGraphProcessed;
            mGraphRunner.OnProgress -= OnGraphProgress;
        }

        private void OnGraphProgress(int numNodesProcessed, int totalNumNodes)
        {
            Log.Info("Map generation progress: " + numNodesProcessed + "/" + totalNumNodes);
        }
    }
}
