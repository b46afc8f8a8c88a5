using UnityEngine;

/// <summary>
/// Keeps the player's currency in PlayerPrefs. Rewarded videos would pay into it, but no ad is
/// shown: the ad service is not part of this build.
/// </summary>
public class RewardedVideoController : MonoBehaviour
{
    public delegate void RewardedVideoControllerEvent();
    public static event RewardedVideoControllerEvent OnRewardedVideoControllerLoad;

    public static RewardedVideoController Instance;

    public int currency;
    public UILabel currencyLabel;

    void Awake()
    {
        Instance = this;
        currency = PlayerPrefs.GetInt("Currency", 0);
        currencyLabel.text = currency.ToString();
    }

    void Start()
    {
        if (OnRewardedVideoControllerLoad != null)
        {
            OnRewardedVideoControllerLoad();
        }
    }

    /// <summary>
    /// A negative amount pays. videoIndex names the rewarded video that paid, -1 for none.
    /// </summary>
    public void AddCurrency(int amount, int videoIndex)
    {
        currency += amount;
        PlayerPrefs.SetInt("Currency", currency);
        currencyLabel.text = currency.ToString();
    }
}
