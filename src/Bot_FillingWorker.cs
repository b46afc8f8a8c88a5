using UnityEngine;

/// <summary>
/// A hired worker serving one pump. While active it smokes while its pump waits for a car, pays at
/// the cash desk while its pump waits there, and otherwise works at its pump.
/// </summary>
public class Bot_FillingWorker : MonoBehaviour
{
    public HoseFuel hoseFuelForThisBot;
    public Transform smokingPoint;
    public float moneyMultiplier;
    public float[] moneyMultipliers;
    public float speed = 5;
    public bool isBotActive;

    HoseFuel curHose;

    public void SetLevel(int level)
    {
        moneyMultiplier = moneyMultipliers[level];
    }

    public void BotSetEnable()
    {
        isBotActive = true;
        hoseFuelForThisBot.bot = this;
        FillingWorker.Instance.Check_isNeedGoInKassa();
    }

    /// <summary>
    /// The pump is left to the player.
    /// </summary>
    public void BotSetDisable()
    {
        isBotActive = false;
        hoseFuelForThisBot.bot = null;
        FillingWorker.Instance.Check_isNeedGoInKassa();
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

    void Update()
    {
        if (!isBotActive)
            return;

        HoseFuel hose = hoseFuelForThisBot;
        Transform target = hose.state == ActionStates.WaitCar ? smokingPoint : hose.state == ActionStates.WaitGoToCashbox ? Kassa.Instance.transform : hose.transform;
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

        // The steps that the pump's trigger doesn't hand to the bot.
        if (curHose != hose || hose.CFC == null)
            return;

        switch (hose.state)
        {
            case ActionStates.WaitCarIn:
                hose.HoseIn();
                break;
            case ActionStates.WaitTakingOrder:
                hose.GenerateOrder(false);
                hose.OrderAccepted();
                break;
            case ActionStates.WaitGearboxOpen:
                hose.GetTools();
                break;
            case ActionStates.WaitCarOut:
                hose.HoseOut();
                break;
        }
    }

    public void BtnGiveGas_Bot()
    {
        Game3d.Instance.BtnGiveGas(System.Array.IndexOf(Game3d.Instance.hoseFuels_All, hoseFuelForThisBot));
    }

    public void BtnTakeMoney_Bot()
    {
        hoseFuelForThisBot.TakeMoney();
    }

    public void BtnPayOrder_Bot()
    {
        if (isBotActive)
            hoseFuelForThisBot.WaitHoseOut();
    }
}
