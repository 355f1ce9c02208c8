// Stand-in for TEngine's UI module: UIWindow (ScriptGenerator, OnCreate, OnUpdate each frame, OnDestroy,
// userDatas, FindChild/FindChildComponent, Close), WindowAttribute/UILayer, UIModule (ShowUI/CloseUI/HideUI/
// CloseAll) building each window from its layout UI/NAME.json (NAME = WindowAttribute location, else the type name)
// under a per-layer node of a "UIRoot" object the size of the screen; the Transform FindChild extensions and
// Image.SetSprite (a blank placeholder sprite named after the location).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace TEngine
{
    /// <summary>
    /// A window is built once from its layout and then reused: showing it again only reshows it
    /// with new user data, while closing destroys it so the next show builds a fresh one.
    /// </summary>
    public enum UILayer
    {
        Bottom,
        UI,
        Top,
        Tips,
        System,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class WindowAttribute : Attribute
    {
        public UILayer WindowLayer { get; }
        public string Location { get; }

        /// <summary>
        /// Only the layer and location are kept; fullScreen, hideTimeToClose and isBlur are taken
        /// but have no effect in this stub.
        /// </summary>
        public WindowAttribute(UILayer windowLayer, string location = "", bool fullScreen = false, int hideTimeToClose = 10, bool isBlur = false)
        {
            WindowLayer = windowLayer;
            Location = location;
        }
    }

    public static class UnityExtension
    {
        public static Transform FindChild(this Transform transform, string path)
        {
            return string.IsNullOrEmpty(path) ? transform : transform.Find(path);
        }

        public static T FindChildComponent<T>(this Transform transform, string path) where T : Component
        {
            var child = transform.FindChild(path);
            return child == null ? null : child.GetComponent<T>();
        }
    }

    public static class ImageExtension
    {
        public static void SetSprite(this Image image, string location, bool setNativeSize = false)
        {
            image.sprite = AssetLoader.Load(location, typeof(Sprite)) as Sprite;
            if (setNativeSize)
            {
                image.SetNativeSize();
            }
        }
    }

    public abstract class UIWindow
    {
        protected object[] userDatas { get; private set; }

        public GameObject gameObject { get; private set; }

        public Transform transform => gameObject.transform;

        public string WindowName => GetType().Name;

        public bool Visible
        {
            get => gameObject != null && gameObject.activeSelf;
            set => gameObject.SetActive(value);
        }

        protected virtual void ScriptGenerator()
        {
        }

        protected virtual void OnCreate()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected Transform FindChild(string path)
        {
            var child = transform.FindChild(path);
            if (child == null)
            {
                Log.Error("{0}: no child at \"{1}\"", WindowName, path);
            }
            return child;
        }

        protected T FindChildComponent<T>(string path) where T : Component
        {
            var component = transform.FindChildComponent<T>(path);
            if (component == null)
            {
                Log.Error("{0}: no {1} at \"{2}\"", WindowName, typeof(T).Name, path);
            }
            return component;
        }

        protected void Close()
        {
            GameModule.UI.CloseUI(GetType());
        }

        internal void Create(GameObject go, object[] datas)
        {
            gameObject = go;
            userDatas = datas;
            ScriptGenerator();
            OnCreate();
        }

        internal void Reshow(object[] datas)
        {
            userDatas = datas;
            Visible = true;
            transform.SetAsLastSibling();
        }

        internal void Update()
        {
            if (Visible)
            {
                OnUpdate();
            }
        }

        internal void Destroy()
        {
            try
            {
                OnDestroy();
            }
            finally
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }

    public class UIModule
    {
        private readonly List<UIWindow> mWindows = new List<UIWindow>();
        private readonly Dictionary<UILayer, Transform> mLayers = new Dictionary<UILayer, Transform>();
        private GameObject mRoot;

        public IReadOnlyList<UIWindow> Windows => mWindows;

        public void ShowUI<T>(params object[] userDatas) where T : UIWindow
        {
            ShowUI(typeof(T), userDatas);
        }

        public void ShowUI(Type type, params object[] userDatas)
        {
            Driver.Ensure();
            var window = GetWindow(type);
            if (window != null)
            {
                mWindows.Remove(window);
                mWindows.Add(window);
                window.Reshow(userDatas);
                return;
            }
            var attr = type.GetCustomAttribute<WindowAttribute>();
            var layer = attr?.WindowLayer ?? UILayer.UI;
            string location = string.IsNullOrEmpty(attr?.Location) ? type.Name : attr.Location;
            var go = AssetLoader.CreateGameObject(location, Layer(layer));
            // With no layout found the error is logged and no window is made, so GetWindow for
            // that type stays null.
            if (go == null)
            {
                Log.Error("UIModule.ShowUI: no layout for window {0}", location);
                return;
            }
            window = (UIWindow)Activator.CreateInstance(type, true);
            mWindows.Add(window);
            window.Create(go, userDatas);
        }

        public void CloseUI<T>() where T : UIWindow
        {
            CloseUI(typeof(T));
        }

        public void CloseUI(Type type)
        {
            var window = GetWindow(type);
            if (window != null)
            {
                mWindows.Remove(window);
                window.Destroy();
            }
        }

        public void HideUI(Type type)
        {
            var window = GetWindow(type);
            if (window != null)
            {
                window.Visible = false;
            }
        }

        public void CloseAll()
        {
            foreach (var window in mWindows.ToArray())
            {
                CloseUI(window.GetType());
            }
        }

        public T GetWindow<T>() where T : UIWindow
        {
            return GetWindow(typeof(T)) as T;
        }

        public UIWindow GetWindow(Type type)
        {
            return mWindows.Find(w => w.GetType() == type);
        }

        public UIWindow GetWindow(string name)
        {
            return mWindows.Find(w => w.WindowName == name);
        }

        internal void Update()
        {
            // A copy is walked so a window may open or close windows from its OnUpdate, and one
            // closed earlier in the same pass is skipped.
            foreach (var window in mWindows.ToArray())
            {
                if (!mWindows.Contains(window))
                {
                    continue;
                }
                try
                {
                    window.Update();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal void Drop()
        {
            mWindows.Clear();
            mLayers.Clear();
            mRoot = null;
        }

        private Transform Layer(UILayer layer)
        {
            // The root is rebuilt, with fresh layer nodes, once the old one is destroyed or
            // dropped, and its size is taken from the screen only at that moment.
            if (mRoot == null)
            {
                mLayers.Clear();
                mRoot = new GameObject("UIRoot", typeof(RectTransform));
                UnityEngine.Object.DontDestroyOnLoad(mRoot);
                var rt = (RectTransform)mRoot.transform;
                rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(0.5f, 0.5f);
                rt.sizeDelta = new Vector2(Screen.width, Screen.height);
                rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                foreach (UILayer l in Enum.GetValues(typeof(UILayer)))
                {
                    var node = new GameObject("UILayer_" + l, typeof(RectTransform));
                    var nrt = (RectTransform)node.transform;
                    nrt.SetParent(rt, false);
                    nrt.anchorMin = Vector2.zero;
                    nrt.anchorMax = Vector2.one;
                    nrt.sizeDelta = Vector2.zero;
                    nrt.anchoredPosition = Vector2.zero;
                    mLayers[l] = nrt;
                }
            }
            return mLayers[layer];
        }
    }
}
