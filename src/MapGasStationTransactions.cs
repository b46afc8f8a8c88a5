using UnityEngine;

/// <summary>
/// Pays for station upgrades, hires and worker upgrades in currency, then tells the panel to
/// refresh. With too little currency nothing changes.
/// </summary>
public class MapGasStationTransactions : MonoBehaviour
{
    public delegate void TransactionEvent();
    public static event TransactionEvent OnConfirmTransaction;

    public static MapGasStationTransactions Instance;

    MapGasStation placeOfTransaction;

    void Awake()
    {
        Instance = this;
    }

    public void SelectCurrentPlaceOfTransaction(MapGasStation gasStationOnMap)
    {
        placeOfTransaction = gasStationOnMap;
    }

    public void ConfirmGasStationUpgrade()
    {
        GasStation gs = placeOfTransaction.gasStation;

        if (!Pay(gs.priceUpgrade))
            return;

        // The slot that the next-level preview shows open is the one at index level - 1.
        if (gs.workplaces[gs.level - 1].slotType == TypeOfWorkPlace.Disable)
            gs.workplaces[gs.level - 1].slotType = TypeOfWorkPlace.Free;

        gs.level++;

        foreach (WorkPlace wp in gs.workplaces)
        {
            if (wp.slotType != TypeOfWorkPlace.Disable)
                wp.maxLevel = gs.level;
        }

        ConfirmTransaction();
    }

    public void ConfirmWorkplaceUpgrade()
    {
        MapGasStationWorkPlace mWP = MapGasStationUpgradeInfo.Instance.selectedWorkplace;
        WorkPlace wp = mWP.workplace;
        ListOfStaff staff = ListOfStaff.Instance;

        if (!Pay(staff.WorkerPrice(wp.level + 1, placeOfTransaction.gasStation.index)))
            return;

        if (wp.level == 0)
            wp.workerName = staff.workerNames[Random.Range(0, staff.workerNames.Length)];

        wp.level++;
        wp.slotType = TypeOfWorkPlace.Busy;
        wp.efficiency = staff.Efficiency(wp.level);

        // The star plays before the refresh lights it without its tweens.
        mWP.AddEnableStar();
        ConfirmTransaction();
    }

    bool Pay(int price)
    {
        if (RewardedVideoController.Instance.currency < price)
            return false;

        RewardedVideoController.Instance.AddCurrency(-price, -1);
        return true;
    }

    void ConfirmTransaction()
    {
        if (OnConfirmTransaction != null)
        {
            OnConfirmTransaction();
        }
    }
}
