/*
 * Holds the player's stations and the selected one, and at Start passes itself to the map's
 * selection manager before having it set up the map's stations.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's stations and the one selected on the map.
/// </summary>
public class NetworkOfGasStation : MonoBehaviour
{
    public static NetworkOfGasStation Instance;

    public MapGasStationsManagerSelection selectionManager;
    public List<GasStation> gasStations = new List<GasStation>();
    public GasStation currentGasStation;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Set before the setup call, because MapGasStation.Initialization reads the station list
        // through this field.
        selectionManager.networkOfGasStation = this;
        selectionManager.GasStationInitialization();
    }

    /// <summary>
    /// -1 clears the selection.
    /// </summary>
    public void SelectCurrentGasStation(int index)
    {
        currentGasStation = index == -1 ? null : gasStations[index];
    }

    public int GasStationMaxLevel()
    {
        // Enumerable.Max throws on an empty station list.
        return gasStations.Max(gs => gs.maxLevel);
    }

    public int MaxWorkplaces()
    {
        return gasStations.Max(gs => gs.workplaces.Count);
    }
}
