/*
 * Cashbox trigger with a singleton set in Awake. Its isKassaEnable flag decides whether the player
 * standing inside sees the cashbox button. A bot inside pays its order when its own station waits
 * for the cashbox.
 */
using UnityEngine;

public class Kassa : MonoBehaviour
{
    public static Kassa Instance;
    public bool isKassaEnable;
    void Awake()
    {
        Instance = this;
    }

    void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (isKassaEnable)
            {
                Game3d.Instance.BtnKassaBtnUI.SetActive(true);
            }
            else
            {
                Game3d.Instance.BtnKassaBtnUI.SetActive(false);
            }
        }
        if (col.CompareTag("Bot"))
        {
            Bot_FillingWorker bot = col.GetComponent<Bot_FillingWorker>();
            if (bot.hoseFuelForThisBot.state == ActionStates.WaitGoToCashbox)
            {
                bot.BtnPayOrder_Bot();
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        // The button is hidden on exit only while the cashbox is enabled.
        if (col.CompareTag("Player") && isKassaEnable)
        {
            Game3d.Instance.BtnKassaBtnUI.SetActive(false);
        }
    }
}
