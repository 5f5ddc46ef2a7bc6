// Stand-in for UnityEngine.EventSystems.BaseEventData and PointerEventData, written for this project: the
// data handed to the event handlers (pointer position, movement, press and drag state).
using System.Text;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            eligibleForClick = false;
            pointerId = -1;
            button = InputButton.Left;
        }

        public int pointerId { get; set; }
        public InputButton button { get; set; }
        /// <summary>Current pointer position in screen pixels.</summary>
        public Vector2 position { get; set; }
        /// <summary>Movement since the last event of this pointer.</summary>
        public Vector2 delta { get; set; }
        /// <summary>Screen position where the pointer went down.</summary>
        public Vector2 pressPosition { get; set; }
        /// <summary>Camera of the canvas that took the press (null for a screen-space overlay canvas).</summary>
        public Camera pressEventCamera { get; set; }
        /// <summary>Camera of the canvas the pointer is over (null for a screen-space overlay canvas).</summary>
        public Camera enterEventCamera { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        /// <summary>The object the pointer went down on.</summary>
        public GameObject rawPointerPress { get; set; }
        /// <summary>The object that handled the press.</summary>
        public GameObject pointerPress { get; set; }
        /// <summary>The object that receives the drag events.</summary>
        public GameObject pointerDrag { get; set; }
        public GameObject pointerEnter { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<b>Position</b>: ").Append(position).Append('\n');
            sb.Append("<b>delta</b>: ").Append(delta).Append('\n');
            sb.Append("<b>eligibleForClick</b>: ").Append(eligibleForClick).Append('\n');
            sb.Append("<b>pointerPress</b>: ").Append(pointerPress).Append('\n');
            sb.Append("<b>pointerDrag</b>: ").Append(pointerDrag).Append('\n');
            sb.Append("<b>dragging</b>: ").Append(dragging);
            return sb.ToString();
        }
    }
}
