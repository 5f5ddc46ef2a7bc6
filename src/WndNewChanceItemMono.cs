using UnityEngine;
using UnityEngine.UI;

public class WndNewChanceItemMono : BaseMono
{
    /// <summary>
    /// itemId对应的文本
    /// itemValue 值
    /// </summary>
    public int itemId;

    /// <summary>
    /// itemId also works as the language key for the name. itemValue is displayed with a "%"
    /// suffix.
    /// </summary>
    public int itemValue;
    public Text txtItemName;
    public Text txtItemValue;
}
