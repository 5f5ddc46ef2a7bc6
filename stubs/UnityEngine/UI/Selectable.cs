// Stand-in for UnityEngine.UI.Selectable, written for this project: the base of the controls the player
// touches; it answers whether it can be used now (its own interactable flag and the CanvasGroups above it).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        /// <summary>Interactable, and no enabled CanvasGroup above it turns interaction off.</summary>
        public virtual bool IsInteractable()
        {
            if (!_interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }
    }
}
