// Stand-in for UnityEngine.UI.Image, written for this project: keeps its sprite, colour and fill amount
// (clamped to 0..1 as the engine does); nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite _sprite;
        [SerializeField] float _fillAmount = 1f;

        public Sprite sprite
        {
            get { return _sprite; }
            set
            {
                if (ReferenceEquals(_sprite, value)) return;
                _sprite = value;
                SetAllDirty();
            }
        }

        /// <summary>How much of the image shows when it is filled, from 0 to 1.</summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (_fillAmount == v) return;
                _fillAmount = v;
                SetVerticesDirty();
            }
        }
    }
}
