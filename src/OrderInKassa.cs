/*
 * One row in the cashbox order list: WriteInOrder shows an order and remembers its station, and
 * BtnClick completes it.
 */
using UnityEngine;

public class OrderInKassa : MonoBehaviour
{
    public UILabel order_orderNumUI;
    public UILabel order_LitersUI;
    public UILabel order_GasName;
    public UILabel order_CostUI;
    private HoseFuel hoseFuel;
    private Order order;
    public void WriteInOrder(Order _order, HoseFuel _hoseFuel)
    {
        order = _order;
        hoseFuel = _hoseFuel;
        order_orderNumUI.text = order.orderNum;
        // Numbers are shown through string concatenation, using the default float formatting.
        order_LitersUI.text = order.liters + string.Empty;
        order_GasName.text = order.gasName;
        order_CostUI.text = order.cost + string.Empty;
    }
    public void BtnClick()
    {
        // The station moves on to waiting for hose out before this row is removed.
        hoseFuel.WaitHoseOut();
        gameObject.SetActive(false);
        // Destroy takes effect at the end of the frame, so the calls below still run.
        Destroy(gameObject);
        Game3d.Instance.ordersGrid.GetComponent<UIGrid>().enabled = true;
        Game3d.Instance.ordersGrid.GetComponent<UICenterOnClick>().Run_OnClick();
        Game3d.Instance.CheckIsLastOrderInKassa();
        // The score gets the cost truncated to an int: 12.99 adds 12.
        Game3d.Instance.AddScore((int)order.cost);
    }

}
