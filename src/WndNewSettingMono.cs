/*
 * Only holds Inspector-assigned references: three button objects, five toggles, three texts and a
 * list of objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the settings window (WndNewSetting).
/// </summary>
public class WndNewSettingMono : BaseMono
{
    public GameObject objClose;
    public GameObject objCloseBg;
    public GameObject objBuy;

    public Toggle objToggleMusic;
    public Toggle objToggleMusicBg;
    public Toggle objToggleChinese;
    public Toggle objToggleEnglish;
    public Toggle objToggleChinese2;

    public Text txtMusic_Language;
    public Text txtMusicBg_Language;
    public Text txtBuy_Language;

    /// <summary>
    /// A list, so any number of objects can be assigned on the prefab. Code that walks it sees
    /// exactly the entries set there.
    /// </summary>
    public List<GameObject> needUpdateLanguageObj_List;
}
