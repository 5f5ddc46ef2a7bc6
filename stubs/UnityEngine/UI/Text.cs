// Stand-in for UnityEngine.UI.Text, written for this project: a label that keeps its string, colour and font
// size (what the host prints as the screen's text); nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] string _text = "";
        [SerializeField] int _fontSize = 14;

        public virtual string text
        {
            get { return _text; }
            set
            {
                string v = value ?? "";
                if (_text == v) return;
                _text = v;
                SetVerticesDirty();
            }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize == value) return;
                _fontSize = value;
                SetVerticesDirty();
            }
        }

        public override string ToString() { return name + " (Text: \"" + _text + "\")"; }
    }
}
