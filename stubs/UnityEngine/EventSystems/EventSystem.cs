// Stand-in for UnityEngine.EventSystems.EventSystem, written for this project: the scene's event system;
// the first enabled one is current. Input reaches the handlers through HostInput (the host's touch screen).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> _systems = new List<EventSystem>();

        public static EventSystem current
        {
            get { return _systems.Count > 0 ? _systems[0] : null; }
            set
            {
                if (value == null) return;
                _systems.Remove(value);
                _systems.Insert(0, value);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!_systems.Contains(this)) _systems.Add(this);
        }

        protected override void OnDisable()
        {
            _systems.Remove(this);
            base.OnDisable();
        }
    }
}
