/*
 * Holds one reward entry: item id, type, value, instance id and conversion fields.
 */
using UnityEngine;
public class RewardInfo
{
    public string itemId;
    public string itemType;
    public string itemValue;
    public string itemInstanceId;
    public int itemIsConvert;
    public string itemConvertId;
    public string itemConvertType;
    public int itemConvertValue;
}
