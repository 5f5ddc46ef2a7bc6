using UnityEngine;
using SuperScrollView;

/// <summary>
/// Inspector references of the country-flag picker (WndNewCountrySelect).
/// </summary>
public class WndNewCountrySelectMono : BaseMono
{
    public GameObject closeObj;
    public GameObject confirmObj;

    public LoopGridView LoopScrollView;
}
