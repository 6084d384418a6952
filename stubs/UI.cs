// Stand-in for the game engine's UI and input events (UnityEngine.UI, UnityEngine.EventSystems):
// the state that the scripts read and write; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public Color color = Color.white;
    }

    public class InputField : Behaviour
    {
        public Text textComponent;
        string _text = "";
        /// <summary>Typing into the field shows the text in its Text, as the engine does.</summary>
        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; if (textComponent != null) textComponent.text = _text; }
        }
    }

    /// <summary>
    /// Horizontal scrolling, or vertical where the scene says so: a drag moves the normalized
    /// position by the pointer's movement over contentWidth pixels (the length along the scroll); on release it keeps moving with
    /// its velocity, which decays. A drag can pull the position past either end (elastic, the engine's default);
    /// once released it stays within 0..1 and the movement stops at an end.
    /// The content is laid out from the position across contentWorldWidth world units.
    /// </summary>
    public class ScrollRect : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        float _position;
        /// <summary>Setting it from a script stops the scrolling's own movement, as the engine does.</summary>
        public float horizontalNormalizedPosition { get { return _position; } set { _position = value; velocity.x = 0; Layout(); } }
        public Vector2 velocity;
        public float decelerationRate = 0.135f;
        public Transform content;
        public bool vertical;
        public float contentWidth = 31 * 185f;
        public float contentWorldWidth;
        bool _dragging;

        // Along the scroll: dragging left, or up, moves on through the content.
        float Along(Vector2 v) => vertical ? -v.y : v.x;

        public void OnPointerDown(PointerEventData eventData) { _dragging = true; velocity = Vector2.zero; }
        public void OnDrag(PointerEventData eventData)
        {
            _position -= Along(eventData.delta) / contentWidth;
            velocity = eventData.delta / 0.02f;
            Layout();
        }
        public void OnPointerUp(PointerEventData eventData) { _dragging = false; }

        void Update()
        {
            if (!_dragging && velocity.magnitude > 0)
            {
                velocity = velocity * Mathf.Pow(decelerationRate, Time.deltaTime);
                if (velocity.magnitude < 1) velocity = Vector2.zero;
                _position -= Along(velocity) * Time.deltaTime / contentWidth;
            }
            Layout();
        }

        void Layout()
        {
            if (!_dragging && (_position < 0 || _position > 1)) { _position = Mathf.Clamp01(_position); velocity = Vector2.zero; }
            if (content == null) return;
            Vector3 at = content.localPosition;
            content.localPosition = vertical ? new Vector3(at.x, _position * contentWorldWidth, 0) : new Vector3(-_position * contentWorldWidth, at.y, 0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
