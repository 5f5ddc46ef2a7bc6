// Stand-in for UnityEngine.EventSystems.ExecuteEvents, written for this project: finds the components of an
// object that handle an event kind and calls them; a handler that throws is logged and the others still run.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        static readonly EventFunction<IPointerClickHandler> _pointerClickHandler = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
        static readonly EventFunction<IPointerDownHandler> _pointerDownHandler = (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d));
        static readonly EventFunction<IPointerUpHandler> _pointerUpHandler = (h, d) => h.OnPointerUp(ValidateEventData<PointerEventData>(d));
        static readonly EventFunction<IBeginDragHandler> _beginDragHandler = (h, d) => h.OnBeginDrag(ValidateEventData<PointerEventData>(d));
        static readonly EventFunction<IDragHandler> _dragHandler = (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d));
        static readonly EventFunction<IEndDragHandler> _endDragHandler = (h, d) => h.OnEndDrag(ValidateEventData<PointerEventData>(d));

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return _pointerClickHandler; } }
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return _pointerDownHandler; } }
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return _pointerUpHandler; } }
        public static EventFunction<IBeginDragHandler> beginDragHandler { get { return _beginDragHandler; } }
        public static EventFunction<IDragHandler> dragHandler { get { return _dragHandler; } }
        public static EventFunction<IEndDragHandler> endDragHandler { get { return _endDragHandler; } }

        /// <summary>Casts the event data to the type the handler needs, or throws if it is of another type.</summary>
        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            T typed = data as T;
            if (typed == null) throw new ArgumentException(String.Format("Invalid type: {0} passed to event expecting {1}", data == null ? "null" : data.GetType().ToString(), typeof(T)));
            return typed;
        }

        // A handler takes events only while it is active and enabled (plain components always do).
        static bool ShouldSendToComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            return b == null || b.isActiveAndEnabled;
        }

        static List<T> GetHandlers<T>(GameObject go) where T : IEventSystemHandler
        {
            List<T> list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.GetComponents<Component>())
                if (c is T handler && ShouldSendToComponent(c)) list.Add(handler);
            return list;
        }

        /// <summary>Calls the functor on every component of the target that handles T; true if there was one.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = GetHandlers<T>(target);
            foreach (T handler in handlers)
            {
                try { functor(handler, eventData); }
                catch (Exception ex) { Host.LogException(ex); }
            }
            return handlers.Count > 0;
        }

        /// <summary>Sends the event to the first object from root up its parents that handles T; returns that object.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(root);
            if (handler == null) return null;
            Execute(handler, eventData, callbackFunction);
            return handler;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler { return GetHandlers<T>(go).Count > 0; }

        /// <summary>The first object from root up its parents that has an active handler of T.</summary>
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (root == null) return null;
            for (Transform t = root.transform; t != null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }
    }
}
