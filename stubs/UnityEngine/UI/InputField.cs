// Stand-in for UnityEngine.UI.InputField, written for this project: a text box. Setting text fires
// onValueChanged (cut to characterLimit); a touch focuses it, and when editing ends onEndEdit gets the text.
// The host types into it through HostInput.Type.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] string _text = "";
        [SerializeField] int _characterLimit;
        [SerializeField] OnChangeEvent _onValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent _onEndEdit = new SubmitEvent();
        [NonSerialized] bool _focused;

        public string text
        {
            get { return _text; }
            set { SetText(value); }
        }

        /// <summary>The most characters the field holds; 0 for no limit.</summary>
        public int characterLimit
        {
            get { return _characterLimit; }
            set { _characterLimit = Math.Max(0, value); }
        }

        public OnChangeEvent onValueChanged { get { return _onValueChanged; } set { _onValueChanged = value; } }
        public SubmitEvent onEndEdit { get { return _onEndEdit; } set { _onEndEdit = value; } }

        /// <summary>True while the field is being edited.</summary>
        public bool isFocused { get { return _focused; } }

        void SetText(string value)
        {
            string v = value ?? "";
            if (_characterLimit > 0 && v.Length > _characterLimit) v = v.Substring(0, _characterLimit);
            if (_text == v) return;
            _text = v;
            _onValueChanged.Invoke(_text);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            _focused = true;
        }

        protected override void OnDisable()
        {
            if (_focused) EndEdit();
            base.OnDisable();
        }

        // A user replaces the text: clears the old one, then types each character (the limit stops extra ones).
        internal void TypeAsUser(string typed)
        {
            if (!_focused) return;
            SetText("");
            foreach (char c in typed)
            {
                if (!_focused) return;
                if (_characterLimit > 0 && _text.Length >= _characterLimit) break;
                SetText(_text + c);
            }
        }

        // Editing ends (the keyboard closes): the field loses focus and onEndEdit gets the text.
        internal void EndEdit()
        {
            if (!_focused) return;
            _focused = false;
            _onEndEdit.Invoke(_text);
        }
    }
}
