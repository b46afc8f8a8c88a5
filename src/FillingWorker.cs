using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The player. It walks by the virtual axes and serves the pump whose trigger it stands in: each
/// step's button shows only while that pump's car waits for that step.
/// </summary>
public class FillingWorker : MonoBehaviour
{
    public static FillingWorker Instance;

    public bool isNeedGoInKassa;
    public float[] speedByLevel;
    public float speed;

    HoseFuel curHose;
    HoseFuel orderHose;

    void Awake()
    {
        Instance = this;
    }

    public void SetLevel(int level)
    {
        speed = speedByLevel[level];
    }

    void Update()
    {
        transform.position = transform.position + new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), 0, CrossPlatformInputManager.GetAxis("Vertical")) * speed * Time.deltaTime;

        Game3d game = Game3d.Instance;
        ActionStates? state = curHose != null && curHose.CFC != null ? curHose.state : (ActionStates?)null;
        game.BtnHoseInUI.SetActive(state == ActionStates.WaitCarIn);
        game.BtnOpenWindowTakeOrderUI.SetActive(state == ActionStates.WaitTakingOrder);
        game.BtnToolsBtnUI.SetActive(state == ActionStates.WaitGearboxOpen);
        game.BtnHoseOutUI.SetActive(state == ActionStates.WaitCarOut);
    }

    public void SetCurHose(HoseFuel hose)
    {
        curHose = hose;
    }

    void OnTriggerExit(Collider col)
    {
        if (col.GetComponent<HoseFuel>() == curHose)
            curHose = null;
    }

    public void BtnHoseIn()
    {
        curHose.HoseIn();
    }

    public void BtnTakeOrder()
    {
        orderHose = curHose;
        orderHose.GenerateOrder(true);
        Game3d.Instance.windowTakeOrder.SetActive(true);
    }

    public void BtnOrderAccepted()
    {
        orderHose.OrderAccepted();
        Game3d.Instance.windowTakeOrder.SetActive(false);
    }

    public void BtnTools()
    {
        curHose.GetTools();
    }

    public void BtnTakeMoney()
    {
        curHose.TakeMoney();
    }

    public void BtnHoseOut()
    {
        curHose.HoseOut();
    }

    /// <summary>
    /// The player must go to the cash desk while a pump without a bot waits there.
    /// </summary>
    public void Check_isNeedGoInKassa()
    {
        isNeedGoInKassa = false;

        foreach (HoseFuel hose in Game3d.Instance.hoseFuels_All)
        {
            if (hose.bot == null && hose.state == ActionStates.WaitGoToCashbox)
                isNeedGoInKassa = true;
        }

        Kassa.Instance.isKassaEnable = isNeedGoInKassa;
        Game3d.Instance.KassaSprite.enabled = isNeedGoInKassa;
    }
}
