// Stand-in for TextMesh Pro's TMP_Text, TextMeshProUGUI and TextMeshPro: they hold their text and style; nothing is drawn.
using System;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles
    {
        Strikethrough = 64
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        public string text = "";
        public FontStyles fontStyle;

        public void ForceMeshUpdate()
        {
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
