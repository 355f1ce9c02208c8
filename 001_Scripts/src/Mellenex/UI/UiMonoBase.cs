/*
 * Base MonoBehaviour for UI scripts. It provides child lookup helpers relative to its
 * RectTransform and runs ScriptGenerator from Awake, so subclasses bind child references before
 * Start.
 */
using Mellenex.Data;
using GameBase;
using GameConfig;
using UnityEngine;
using Unity.Mathematics;
using TEngine;

namespace Mellenex.UI
{
	public class UiMonoBase : MonoBehaviour
	{
		/// <summary>
		/// Null when the object has a plain Transform rather than a RectTransform.
		/// </summary>
		public RectTransform rectTransform => transform as RectTransform;
		public Transform FindChild(string path)
		{
			return rectTransform.FindChild(path);
		}

		public Transform FindChild(Transform trans, string path)
		{
			return trans.FindChild(path);
		}

		public T FindChildComponent<T>(string path) where T : Component
		{
			return rectTransform.FindChildComponent<T>(path);
		}

        public T FindChildComponent<T>(Transform trans, string path) where T : Component
        {
            return trans.FindChildComponent<T>(path);
        }

        void Awake()
		{
			ScriptGenerator();
		}

		protected virtual void ScriptGenerator()
		{

		}
    }
}
