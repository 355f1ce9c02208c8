// Stand-in for UnityEngine's ScriptableObject, TextAsset, Texture, Texture2D and Sprite: plain holders, no pixels.
using System;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        /// <summary>
        /// No Awake or OnEnable is sent here, unlike Unity's CreateInstance.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public class TextAsset : Object
    {
        private readonly byte[] mBytes;

        public TextAsset(string text)
        {
            this.text = text ?? "";
            mBytes = Encoding.UTF8.GetBytes(this.text);
        }

        public string text { get; }
        public byte[] bytes => mBytes;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>
        /// Keeps only the rect; Unity's sprite also keeps the texture and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { rect = rect };
    }
}
