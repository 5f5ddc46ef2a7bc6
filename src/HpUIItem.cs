using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player's head bar (prefab "UI/HpUIItem", made by HpUIRoot.Get): health fill and number, name, level,
/// stars and a face bubble. It floats over the player: RefreshPos puts it above the given position.
/// </summary>
public class HpUIItem : MonoBehaviour
{
    public Image Hp;
    public Text HpText;
    public Text NameText;
    public Text txtLevel;
    public Text txtStars;
    public Transform face_root;
    public Image imgFace;
    public Vector3 offset = new Vector3(0f, 2.4f, 0f);

    /// <summary>
    /// Fills the bar from its player (name, level, stars) and hides the face. The skill cooldown is not
    /// shown on the bar.
    /// </summary>
    public void Init(PlayerCtrl pc, float skillCDTime)
    {
        NameText.text = pc.ppData.NickName;
        SetLevel((byte)pc.ppData.Level);
        SetStars(pc.ppData.Stars);
        face_root.gameObject.SetActive(false);
    }

    public void RefreshPos(Vector3 pos)
    {
        transform.position = pos + offset;
    }

    public void Active(bool active)
    {
        CommonFunction.SetObjActive(gameObject, active);
    }

    /// <summary>
    /// Shows face sprite "Face_" + the face type (the caller shows and hides face_root).
    /// </summary>
    public void SetFace(int faceType)
    {
        CommonFunction.SetIcon(imgFace, "Face_" + faceType);
    }

    public void SetLevel(byte level)
    {
        txtLevel.text = "Lv." + level;
    }

    public void SetStars(int count)
    {
        txtStars.text = new string('★', Mathf.Max(count, 0));
    }
}
