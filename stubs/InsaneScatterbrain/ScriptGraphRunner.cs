// Stand-in for Map Graph's ScriptGraphRunner (InsaneScatterbrain): no map is generated; RunAsync reports its single
// step as progress and the graph as processed (with no outputs) on the runner's next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InsaneScatterbrain.ScriptGraph
{
    public class ScriptGraphRunner : MonoBehaviour
    {
        bool mRunning;

        public event Action<IReadOnlyDictionary<string, object>> OnProcessed;
        public event Action<int, int> OnProgress;

        public void RunAsync()
        {
            mRunning = true;
        }

        void Update()
        {
            if (!mRunning)
            {
                return;
            }
            mRunning = false;
            OnProgress?.Invoke(1, 1);
            OnProcessed?.Invoke(new Dictionary<string, object>());
        }
    }
}
