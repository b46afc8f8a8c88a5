using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One station of the network. Every station holds as many workplaces as the largest one, those
/// not yet open as Disable.
/// </summary>
[System.Serializable]
public class GasStation
{
    public string name;
    public int index;
    public int level;
    public int maxLevel;
    public int priceUpgrade;
    public bool isLocked;
    public List<WorkPlace> workplaces = new List<WorkPlace>();
}
