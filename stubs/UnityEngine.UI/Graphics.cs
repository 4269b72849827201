// Stand-in for Unity's UI package: the graphics (Image, RawImage, Text), layout components and the
// scroll view. Nothing is drawn; each keeps what is set on it so that the host can print it.
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        /// <summary>Whether the graphic catches the pointer (EventSystem.IsPointerOverGameObject).</summary>
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Image : Graphic
    {
        private float fill = 1;

        public Sprite sprite { get; set; }

        public bool fillClockwise { get; set; } = true;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";

        public int fontSize { get; set; } = 14;

        /// <summary>Width of the text without its rich-text tags, at half the font size a character.</summary>
        public float preferredWidth
        {
            get { return Regex.Replace(text ?? "", "<[^>]*>", "").Length * fontSize * 0.5f; }
        }
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    public abstract class LayoutGroup : MonoBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
    }

    public class AspectRatioFitter : MonoBehaviour
    {
        public float aspectRatio { get; set; } = 1;
    }

    public class ScrollRect : MonoBehaviour
    {
        private Vector2 position = new Vector2(0, 1);

        public RectTransform content { get; set; }

        /// <summary>Scroll position from (0, 0) bottom left to (1, 1) top right, each clamped.</summary>
        public Vector2 normalizedPosition
        {
            get { return position; }
            set { position = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y)); }
        }
    }
}
