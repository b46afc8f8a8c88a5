using UnityEngine;

/// <summary>
/// A station's button on the map, with its highlight and its cash box.
/// </summary>
public class MapGasStation : MonoBehaviour
{
    public GasStation gasStation;
    public MapGasStationsManagerSelection mGS_SelectionManager;

    public GameObject selectionHighlight;
    public Sprite gasStationSprite;
    public MapMoneyBox moneyBox;

    public void Initialization()
    {
        gasStation = mGS_SelectionManager.networkOfGasStation.gasStations[mGS_SelectionManager.gasStationsOnMap.IndexOf(this)];
        moneyBox.Initialization(gasStation);
    }

    public void ToggleGasStationSelection(bool flag)
    {
        selectionHighlight.SetActive(flag);
    }

    void OnClick()
    {
        mGS_SelectionManager.SelectCurrentGasStation(mGS_SelectionManager.gasStationsOnMap.IndexOf(this));

        // A second click on the same station deselects it, so the info closes.
        if (mGS_SelectionManager.currentGasStationOnMap == this)
            MapGasStationUpgradeInfo.Instance.OpenGasStationInfo(gasStationSprite);
        else
            MapGasStationUpgradeInfo.Instance.CloseGasStationInfo();
    }
}
