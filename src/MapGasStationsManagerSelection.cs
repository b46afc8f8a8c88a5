/*
 * Tracks which map gas station is selected. Picking a new index deselects the old station,
 * highlights the new one and passes it to the upgrade panel and the transaction handler. Picking
 * the same index again clears the selection. The resulting index, including the -1 that marks no
 * selection, is always passed on to the network.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class MapGasStationsManagerSelection : MonoBehaviour
{
    [HideInInspector]
    public NetworkOfGasStation networkOfGasStation;

    [Header("[Selected Gas Station]")]
    public int indexOfCurrentGasStation;
    public MapGasStation currentGasStationOnMap;
    MapGasStationUpgradeInfo GasStationUpgradeInfo;
    MapGasStationTransactions Transactions;

    

    [Header("[Selected Gas Station]")]
    public List<MapGasStation> gasStationsOnMap = new List<MapGasStation>();
    private void Start()
    {
        Transactions = MapGasStationTransactions.Instance;
        // Cached in Start; SelectCurrentGasStation relies on both, so it must not run before
        // Start.
        GasStationUpgradeInfo = MapGasStationUpgradeInfo.Instance;
    }

    public void GasStationInitialization()
    {
        foreach (var gs in gasStationsOnMap)
        {
            // The back-reference is set before Initialization, so each station can call back into
            // this manager.
            gs.mGS_SelectionManager = this;
            gs.Initialization();
        }
    }

    public void SelectCurrentGasStation(int index)
    {
        // A repeated index toggles the selection off rather than refreshing it.
        if (indexOfCurrentGasStation != index)
        {
            if (currentGasStationOnMap != null)
            {
                currentGasStationOnMap.ToggleGasStationSelection(false);
            }

            indexOfCurrentGasStation = index;
            currentGasStationOnMap = gasStationsOnMap[indexOfCurrentGasStation];
            currentGasStationOnMap.ToggleGasStationSelection(true);

            GasStationUpgradeInfo.SelectCurrentGasStation(currentGasStationOnMap);
            Transactions.SelectCurrentPlaceOfTransaction(currentGasStationOnMap);
        }
        else
        {
            DeselectCurrentGasStation();
        }
        // Runs after both branches, so a deselect passes -1 to the network.
        networkOfGasStation.SelectCurrentGasStation(indexOfCurrentGasStation);
    }

    public void DeselectCurrentGasStation()
    {
        if(currentGasStationOnMap != null)
        {
            currentGasStationOnMap.ToggleGasStationSelection(false);
        }

        currentGasStationOnMap = null;
        indexOfCurrentGasStation = -1;
    }
}
