/*
 * Shows a highlight on the map casino while any of four time-based reward items is ready, spins a
 * wheel of fortune, and pays a random currency reward when the spin ends. Update polls the wheel's
 * speed, so once PlayWheelOfFortune starts a spin, StopWheelOfFortune runs as soon as speed
 * reaches zero or below. That raises OnEnded and then grants and shows the reward.
 */
using UnityEngine;

public class MapCasino : MonoBehaviour
{
    public delegate void WheelOfFortuneEvent();
    /// <summary>
    /// Static, so subscribers hear the spin end from whichever instance raised it.
    /// </summary>
    public static event WheelOfFortuneEvent OnEnded;
    void EndRotate()
    {
        if (OnEnded != null)
        {
            OnEnded();
        }
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled object no longer receives controller
        // load callbacks.
        RewardedVideoController.OnRewardedVideoControllerLoad += UpdateAvailableAnimations;
    }

    void OnDisable()
    {
        RewardedVideoController.OnRewardedVideoControllerLoad -= UpdateAvailableAnimations;
    }

    public static MapCasino Instance;

	[Header("[Casino Info]")]
	public bool isShown;
	public bool isAvailable;
	public GameObject casinoInfo;
	public GameObject resultInfo;
	public UILabel resultRewardLabel;
	
	[Header("[Effects]")]
	public WheelTimeBasedItem WheelTimeBasedItem;
	public CustomTimeBasedItem customTBI;
	public TimeBasedItem free;
	public TimeBasedItem video;
	public GameObject availableCasino;
	public UI2DSpriteAnimation availableAnimationSprite;
	public UITweener[] availableAnimationTweens;
	public GameObject availableChip;
	
    [Header("[Wheel Of Fortune]")]
	public GameObject WheelContainer;
	public bool isRotating;
	public RotateAround WheelRotate;
	public int RotationScatter;
	public int resultReward;
	public int minReward;
	public int maxReward;

	void Awake(){
		Instance = this;
		free.CheckLastTimeOnStart();
		video.CheckLastTimeOnStart();
		WheelTimeBasedItem.CheckLastTimeOnStart();
		customTBI.CheckLastTimeOnStart();
	}

	void Start(){
	
	}

	void Update(){
		// The isRotating gate makes this fire once per spin, because StopWheelOfFortune clears it.
		if (isRotating && WheelRotate.speed <= 0)
		{
			StopWheelOfFortune();
		}
        if (RewardedVideoController.Instance)
        {
            UpdateAvailableAnimations();
        }
	}

    void UpdateAvailableAnimations()
    {
        // Checking isAvailable first means the highlight only toggles on a change of state, not on
        // every frame.
        if (!isAvailable && (WheelTimeBasedItem.available || customTBI.available || free.available || video.available))
        {
            availableCasino.SetActive(true);
            availableChip.SetActive(true);
            availableAnimationSprite.enabled = true;

            foreach (UITweener t in availableAnimationTweens)
            {
                t.enabled = true;
            }

            isAvailable = true;
            Debug.Log(1);
        }

        if (isAvailable && !WheelTimeBasedItem.available && !customTBI.available && !free.available && !video.available)
        {
            availableCasino.SetActive(false);
            availableChip.SetActive(false);
            availableAnimationSprite.enabled = false;

            foreach (UITweener t in availableAnimationTweens)
            {
                t.enabled = false;
            }

            isAvailable = false;
            Debug.Log(2);
        }
    }

	public void OpenCasinoInfo(){
		isShown = true;
		casinoInfo.SetActive(true);
	}

	public void CloseCasinoInfo(){
		isShown = false;
		casinoInfo.SetActive(false);
	}

	public void PlayWheelOfFortune(int rewardAmount = 1000){
		// With the default 1000 and RotationScatter 50, the integer Random.Range gives 950 to
		// 1049, since its upper bound is excluded.
		WheelRotate.Play(rewardAmount + Random.Range(-RotationScatter, RotationScatter));
		WheelContainer.SetActive(true);
		isRotating = true;
	}

	public void StopWheelOfFortune(){
		WheelContainer.SetActive(false);
		isRotating = false;
		// Listeners run before GenerateResultReward, so resultReward still holds the previous
		// spin's value when they are called.
		EndRotate();

		GenerateResultReward();
	}

	public void GenerateResultReward(){
		// The integer Random.Range excludes maxReward, so min 10 and max 20 give 10 to 19.
		resultReward = Random.Range(minReward, maxReward);
		resultRewardLabel.text = "+" + resultReward.ToString();
		RewardedVideoController.Instance.AddCurrency(resultReward, -1);

		resultInfo.SetActive(true);
	}

	public void CloseResultInfo(){
		resultInfo.SetActive(false);
	}
}
