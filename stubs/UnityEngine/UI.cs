// Stand-in for Unity's UI (UnityEngine.UI): graphics and layout components as value holders; also UnityEngine.SceneManagement.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        public bool preserveAspect { get; set; }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition { get; set; }
    }

    public class HorizontalLayoutGroup : MonoBehaviour { }

    public class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

// Only named by `using` lines; a namespace reaches other assemblies only through a type in it.
namespace UnityEngine.SceneManagement { class Placeholder { } }
