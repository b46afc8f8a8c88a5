/*
 * Accumulates each station's earnings, both while the app runs and while it is away, persisted in
 * PlayerPrefs keys suffixed with the station index. Initialization adds earnings for the time
 * since the last saved timestamp and sets isOnline. Update then adds earnings every frame and
 * rewrites the timestamp. CollectMoney pays the whole amount out and resets it. Every busy
 * workplace earns 0.45 × efficiency × avgFuelPrice / 60 per second, up to maxMoney.
 */
using UnityEngine;
using System;

public class MapMoneyBox : MonoBehaviour
{
    public GasStation gasStation;

    public bool isEnable;

    public bool isOnline; //online stations only

    public bool anyone; //employers

    public float avgFuelPrice;

    public float currentMoney;

    public float maxMoney;

    public GameObject moneyBox;

    public GameObject moneyMaxIndicator;

    public GameObject coinAnimations;

    public UILabel moneyLabel;

    DateTime currentDate;
    DateTime oldDate;
    TimeSpan difference;

    void Update()
    {
        if (isEnable)
        {
            if (isOnline)
            {
                GenerateMoney();
            }

            // The timestamp is rewritten every enabled frame, so offline time is measured from the
            // last frame that ran.
            UpdateStationMoneyPref();
        }
    }

    void UpdateStationMoneyPref()
    {
        PlayerPrefs.SetString("MoneyBoxLastTime_GasStation_" + gasStation.index, DateTime.Now.ToBinary().ToString());
    }

    /// <summary>
    /// On resume, Initialization recomputes the offline earnings from the saved timestamp.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {       
        if (!pauseStatus)
        {           
            Initialization(gasStation);
        }
    }

    public void Initialization(GasStation _gasStation)
    {
        gasStation = _gasStation;

        if (!gasStation.isLocked)
        {
            isEnable = true;
        }
        else
        {
            isEnable = false;
            moneyBox.SetActive(false);
        }


        currentMoney = PlayerPrefs.GetFloat("MoneyBoxCurrentMoney_GasStation_" + gasStation.index, 0);

        if (isEnable)
        {
            currentDate = DateTime.Now;

            // With no saved timestamp the default is now, so a first run credits no offline time.
            long temp = Convert.ToInt64(PlayerPrefs.GetString("MoneyBoxLastTime_GasStation_" + gasStation.index, currentDate.ToBinary().ToString()));
            oldDate = DateTime.FromBinary(temp);

            if (oldDate != currentDate)
            {
                difference = currentDate.Subtract(oldDate);
            }           
            
            anyone = false;

            foreach (var wp in gasStation.workplaces)
            {
                if (wp.slotType == TypeOfWorkPlace.Busy)
                {
                    anyone = true;
                    // With efficiency 10 and avgFuelPrice 2, one busy workplace earns 0.15 per
                    // second, so 600 seconds away add 90.
                    float moneyFromWp = (float)(0.45f * wp.efficiency * avgFuelPrice / 60 * difference.TotalSeconds);
                    currentMoney += moneyFromWp;
                }
            }

            // The box is hidden when the station has no busy workplace.
            moneyBox.SetActive(anyone);   

            // Earnings are capped at maxMoney; at the cap the full indicator replaces the coin
            // animation.
            if(currentMoney > maxMoney)
            {
                currentMoney = maxMoney;
                moneyMaxIndicator.SetActive(true);
                coinAnimations.SetActive(false);
            }
            else
            {
                moneyMaxIndicator.SetActive(false);
                coinAnimations.SetActive(true);
            }

            if (moneyLabel)
            {
                moneyLabel.text = ((int)currentMoney).ToString();
            }

            PlayerPrefs.SetFloat("MoneyBoxCurrentMoney_GasStation_" + gasStation.index, currentMoney);

            // Starts the per-frame generation in Update.
            isOnline = true;
        }

        if (moneyLabel)
        {
            moneyLabel.text = ((int)currentMoney).ToString();
        }
    }

    void GenerateMoney()
    {
        // Nothing accrues once the cap is reached.
        if (currentMoney < maxMoney)
        {
            foreach (var wp in gasStation.workplaces)
            {
                if (wp.slotType == TypeOfWorkPlace.Busy)
                {
                    currentMoney += 0.45f * wp.efficiency * avgFuelPrice / 60 * Time.deltaTime;

                    PlayerPrefs.SetString("MoneyBoxLastTime_GasStation_" + gasStation.index, currentDate.ToBinary().ToString());
                    oldDate = currentDate;

                }
            }

            // Overshoot from this frame is clamped back to maxMoney.
            if (currentMoney > maxMoney)
            {
                currentMoney = maxMoney;
                moneyMaxIndicator.SetActive(true);
                coinAnimations.SetActive(false);
            }

            PlayerPrefs.SetFloat("MoneyBoxCurrentMoney_GasStation_" + gasStation.index, currentMoney);
        }

        if (moneyLabel)
        {
            moneyLabel.text = ((int)currentMoney).ToString();
        }
    }

    public void CollectMoney()
    {
        // The amount is truncated to int, and the fractional part is lost when currentMoney is
        // reset to 0 below.
        RewardedVideoController.Instance.AddCurrency((int)currentMoney, -1);

        // The record is saved only if a BestScore instance exists.
        if (BestScore.Instance)
        {
            BestScore.Instance.SaveRecords((int)currentMoney);
        }
        
        currentMoney = 0;
        PlayerPrefs.SetFloat("MoneyBoxCurrentMoney_GasStation_" + gasStation.index, currentMoney);
        moneyMaxIndicator.SetActive(false);
        coinAnimations.SetActive(true);

        if (moneyLabel)
        {
            moneyLabel.text = ((int)currentMoney).ToString();
        }
    }     
}
