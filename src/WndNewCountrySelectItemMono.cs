using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One flag cell of the country picker.
/// </summary>
public class WndNewCountrySelectItemMono : BaseMono
{
    public GameObject chosenTickObj;

    public Button btnGet;

    public Image flag_icon;
}
