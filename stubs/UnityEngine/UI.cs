// Stand-in for the engine's UI module, written for this project: the widgets keep their values
// (text, sprite, colour…) so the host can show and test them; nothing is drawn.

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public float lineSpacing { get; set; } = 1f;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }

    public class Button : MonoBehaviour
    {
        public Animator animator => GetComponent<Animator>();
    }

    public class InputField : MonoBehaviour
    {
        string _text = "";
        Text _textComponent;
        /// <summary>Setting it shows it in textComponent, as the engine's field does.</summary>
        public string text { get => _text; set { _text = value ?? ""; textComponent.text = _text; } }
        /// <summary>The label; without one from the scene, a child "Text" (made on first use).</summary>
        public Text textComponent
        {
            get
            {
                if (_textComponent != null) return _textComponent;
                _textComponent = transform.Find("Text")?.GetComponent<Text>();
                if (_textComponent == null)
                {
                    var g = new GameObject("Text", Life.prefabs);
                    _textComponent = g.AddComponent<Text>();
                    g.transform.SetParent(transform, false);
                }
                return _textComponent;
            }
            set => _textComponent = value;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
