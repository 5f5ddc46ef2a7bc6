using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the in-battle ranking: place, name, score or level, and the dead mark.
/// </summary>
public class WndPlayerRankMono : BaseMono
{
    public Text playerRankTxt;
    public Text playerNameTxt;
    public Text playerExpTxt;

    public Image imgFlag;
    public Image DeadIcon;
    public Image NameBg;
    /// <summary>
    /// The first-place badge shown instead of the number on the player's own row.
    /// </summary>
    public GameObject rankFirstImage;
}
