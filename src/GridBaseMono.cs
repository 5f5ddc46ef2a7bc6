using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The merge board: its cells in board order.
/// </summary>
public class GridBaseMono : MonoBehaviour
{
    public List<MyBaseItem> _list;
}
