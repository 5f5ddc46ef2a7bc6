// Stand-in for UnityEngine.EventSystems.UIBehaviour, written for this project: the MonoBehaviour base of the
// UI components, with overridable lifecycle methods that the host's frame loop calls by name.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        /// <summary>True when the component is enabled and its object is active in the hierarchy.</summary>
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}
