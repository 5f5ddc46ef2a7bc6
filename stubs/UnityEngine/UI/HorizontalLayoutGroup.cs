// Stand-in for UnityEngine.UI.HorizontalLayoutGroup, written for this project: each frame (before drawing, as the
// engine's layout rebuild) it sets its active children left to right from its origin, each child's width (its
// sizeDelta) and the spacing apart; heights are left alone. Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : UIBehaviour
    {
        public float spacing;

        void LateUpdate()
        {
            float x = 0f;
            for (int i = 0; i < transform.childCount; i++)
            {
                RectTransform child = transform.GetChild(i) as RectTransform;
                if (child == null || !child.gameObject.activeSelf) continue;
                Vector3 p = child.localPosition;
                child.localPosition = new Vector3(x + child.sizeDelta.x * child.pivot.x, p.y, p.z);
                x += child.sizeDelta.x + spacing;
            }
        }
    }
}
