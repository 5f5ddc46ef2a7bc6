// Stand-in for UnityEngine.UI.GraphicRaycaster, written for this project: a canvas takes touches only while
// its raycaster is enabled (HostInput checks the nearest one above the touched object).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
