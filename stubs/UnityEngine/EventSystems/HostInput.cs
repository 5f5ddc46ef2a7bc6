// The host's input (not a Unity type), written for this project: the console program's stand-in for the touch
// screen. It delivers pointer presses, clicks, drags and typing to the handlers of a named UI object the way
// the engine's event system does, through ExecuteEvents.
using System;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class HostInput
    {
        // The pointer that is down between PointerDown and PointerUp (one finger).
        static PointerEventData _press;

        /// <summary>
        /// Whether a touch on the object reaches it: the object is active, no enabled CanvasGroup above it has
        /// interactable or blocksRaycasts off, no Canvas above it is disabled and its nearest GraphicRaycaster
        /// (if it has one) is enabled. Gives the reason when it does not.
        /// </summary>
        public static bool CanReceive(GameObject go, out string reason)
        {
            reason = null;
            if (go == null) { reason = "no object"; return false; }
            if (!go.activeInHierarchy) { reason = go.name + " is not active"; return false; }
            bool raycasterSeen = false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.blocksRaycasts) { reason = "CanvasGroup on " + t.name + " does not block raycasts"; return false; }
                    if (!g.interactable) { reason = "CanvasGroup on " + t.name + " is not interactable"; return false; }
                }
                foreach (Canvas c in t.GetComponents<Canvas>())
                    if (!c.enabled) { reason = "Canvas on " + t.name + " is disabled"; return false; }
                if (!raycasterSeen)
                {
                    GraphicRaycaster r = t.GetComponent<GraphicRaycaster>();
                    if (r != null)
                    {
                        raycasterSeen = true;
                        if (!r.enabled) { reason = "GraphicRaycaster on " + t.name + " is disabled"; return false; }
                    }
                }
            }
            return true;
        }
        public static bool CanReceive(GameObject go) { string reason; return CanReceive(go, out reason); }

        /// <summary>The screen position of the object: its world position on a screen-space overlay canvas.</summary>
        public static Vector2 ScreenPositionOf(GameObject go)
        {
            Camera cam = EventCameraOf(go);
            Vector3 world = go.transform.position;
            if (cam == null) return new Vector2(world.x, world.y);
            Vector3 s = cam.WorldToScreenPoint(world);
            return new Vector2(s.x, s.y);
        }

        /// <summary>The camera of the object's root canvas, null when it is a screen-space overlay (or there is none).</summary>
        public static Camera EventCameraOf(GameObject go)
        {
            Canvas root = null;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null) root = c;
            }
            if (root == null || root.renderMode == RenderMode.ScreenSpaceOverlay) return null;
            return root.worldCamera;
        }

        /// <summary>
        /// A touch on the object at its own screen position: pointer down, up, then click. True if a handler
        /// took one of them; false if the touch cannot reach the object or nothing handles it.
        /// </summary>
        public static bool Click(GameObject go)
        {
            if (!CanReceive(go)) return false;
            Vector2 pos = ScreenPositionOf(go);
            bool downTaken = ExecuteEvents.GetEventHandler<IPointerDownHandler>(go) != null;
            PointerDown(go, pos);
            bool upOrClick = PointerUp(go, pos);
            return downTaken || upOrClick;
        }

        /// <summary>
        /// The pointer goes down on the object: OnPointerDown reaches the first object from it up its parents
        /// that handles it. False if the touch cannot reach the object.
        /// </summary>
        public static bool PointerDown(GameObject go, Vector2 screenPos)
        {
            if (!CanReceive(go)) return false;
            if (_press != null) Release(_press.position, null);
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.pointerId = 0;
            data.button = PointerEventData.InputButton.Left;
            data.position = screenPos;
            data.pressPosition = screenPos;
            data.delta = Vector2.zero;
            data.pressEventCamera = EventCameraOf(go);
            data.enterEventCamera = data.pressEventCamera;
            data.pointerEnter = go;
            data.rawPointerPress = go;
            data.eligibleForClick = true;
            data.clickTime = Time.unscaledTime;
            _press = data;
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            data.pointerPress = pressed ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            return true;
        }

        /// <summary>
        /// The pointer comes up over the object: OnPointerUp reaches the handler above the pressed object, and a
        /// click follows when nothing was dragged and the click handler above the release object is the one
        /// above the pressed object. True if a handler took the up or the click.
        /// </summary>
        public static bool PointerUp(GameObject go, Vector2 screenPos)
        {
            if (_press == null) return false;
            return Release(screenPos, go);
        }

        /// <summary>The held pointer comes up where it is, over the object it went down on.</summary>
        public static bool PointerUp()
        {
            if (_press == null) return false;
            return Release(_press.position, _press.rawPointerPress);
        }

        /// <summary>
        /// The held pointer moves to a screen point: the first move begins a drag on the first object from the
        /// pressed one up its parents that handles OnDrag, each move sends it OnDrag. The pointer stays down
        /// (across frames) until PointerUp, which ends the drag. False if no pointer is down or nothing drags.
        /// </summary>
        public static bool DragTo(Vector2 screenPos)
        {
            PointerEventData data = _press;
            if (data == null) return false;
            if (!data.dragging)
            {
                data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(data.rawPointerPress);
                if (data.pointerDrag == null) return false;
                data.eligibleForClick = false;
                data.dragging = true;
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
            }
            data.delta = screenPos - data.position;
            data.position = screenPos;
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
            return true;
        }

        static bool Release(Vector2 screenPos, GameObject over)
        {
            PointerEventData data = _press;
            _press = null;
            data.delta = screenPos - data.position;
            data.position = screenPos;
            data.pointerEnter = over;
            if (over != null) data.enterEventCamera = EventCameraOf(over);
            bool handled = false;
            GameObject upTarget = ExecuteEvents.GetEventHandler<IPointerUpHandler>(data.rawPointerPress);
            if (upTarget != null) handled |= ExecuteEvents.Execute(upTarget, data, ExecuteEvents.pointerUpHandler);
            if (over != null && data.eligibleForClick && CanReceive(over))
            {
                GameObject clickTarget = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
                if (clickTarget != null && clickTarget == ExecuteEvents.GetEventHandler<IPointerClickHandler>(data.rawPointerPress))
                {
                    data.clickCount = 1;
                    handled |= ExecuteEvents.Execute(clickTarget, data, ExecuteEvents.pointerClickHandler);
                }
            }
            if (data.dragging)
            {
                data.delta = Vector2.zero;
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
                data.dragging = false;
                data.pointerDrag = null;
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;
            return handled;
        }

        /// <summary>
        /// A drag that starts on the object: pointer down at from, begin drag, steps drag events moving in equal
        /// deltas to to, end drag, pointer up (no click). The drag events go to the first object from the
        /// pressed one up its parents that handles OnDrag. False if the touch cannot reach the object.
        /// </summary>
        public static bool Drag(GameObject go, Vector2 from, Vector2 to, int steps)
        {
            if (!PointerDown(go, from)) return false;
            PointerEventData data = _press;
            GameObject dragTarget = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            if (dragTarget != null)
            {
                data.pointerDrag = dragTarget;
                data.eligibleForClick = false;
                data.dragging = true;
                ExecuteEvents.Execute(dragTarget, data, ExecuteEvents.beginDragHandler);
                int n = Math.Max(1, steps);
                Vector2 prev = from;
                for (int i = 1; i <= n; i++)
                {
                    if (_press != data) return true;
                    Vector2 pos = Vector2.Lerp(from, to, (float)i / n);
                    data.position = pos;
                    data.delta = pos - prev;
                    prev = pos;
                    ExecuteEvents.Execute(dragTarget, data, ExecuteEvents.dragHandler);
                }
                data.delta = Vector2.zero;
                ExecuteEvents.Execute(dragTarget, data, ExecuteEvents.endDragHandler);
                data.dragging = false;
            }
            if (_press != data) return true;
            Release(to, go);
            data.pointerDrag = null;
            return true;
        }

        /// <summary>Types into the input field on the object (or above or below it); see Type(InputField, string).</summary>
        public static bool Type(GameObject go, string text)
        {
            if (go == null) return false;
            InputField field = go.GetComponent<InputField>() ?? go.GetComponentInParent<InputField>() ?? go.GetComponentInChildren<InputField>();
            return Type(field, text);
        }

        /// <summary>
        /// Types as a user would: a touch focuses the field, the old text is cleared and the new text typed a
        /// character at a time (onValueChanged for each change, up to characterLimit), then editing ends
        /// (onEndEdit with the final text). False if the field cannot be touched or is not interactable.
        /// </summary>
        public static bool Type(InputField field, string text)
        {
            if (field == null || !CanReceive(field.gameObject)) return false;
            Click(field.gameObject);
            if (!field.isFocused) return false;
            field.TypeAsUser(text ?? "");
            field.EndEdit();
            return true;
        }
    }
}
