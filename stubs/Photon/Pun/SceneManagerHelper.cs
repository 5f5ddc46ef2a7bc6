// Stand-in for PUN 2's SceneManagerHelper, written for this project.
using UnityEngine.SceneManagement;

namespace Photon.Pun
{
    public class SceneManagerHelper
    {
        public static string ActiveSceneName { get { return SceneManager.GetActiveScene().name; } }
    }
}
