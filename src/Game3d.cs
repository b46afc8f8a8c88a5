/*
 * Runs one timed round at a service station: Awake freezes time, Open brings up the bots for busy
 * workplaces and unfreezes time, and Update counts the clock down to GameOver while refreshing the
 * hose status icons on a fixed interval. Other scripts reach it through the static Instance to add
 * score, find the least busy hose, open the cash desk and switch bots on and off. The hose, bot,
 * smoking point and icon arrays are matched by index, so slot i in one refers to the same post in
 * the others.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Game3d : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; if more than one copy exists, the last one to wake is the one kept here.
	/// </summary>
	public static Game3d Instance;	

	[Header("[Main Settings]")]

	public bool isStarted;									// ИГРА НАЧАЛАСЬ?
	public GameObject player;									// ИГРОК

	public int locationNum;									// НОМЕР ЛОКАЦИИ

	[Header("[TimeLeft Settings]")]

	public UILabel timerLabel;									// LABEL ИГРОВОГО ВРЕМЕНИ
	public float startLeftTime;								// СТАРТОВОЕ ВРЕМЯ В СЕКУНДАХ
	/// <summary>
	/// Counts down from startLeftTime, and can end slightly below zero on the frame that ends the
	/// round.
	/// </summary>
	private float timeInSeconds;								// ВРЕМЯ В СЕКУНДАХ
	private int seconds;										// ВРЕМЯ В СЕКУНДАХ (min and max)
	private int minutes;

	[Header("[Reward]")]

	public int currentScore;									// ТЕКУЩИЙ СЧЕТ
	public UILabel scoreLabel;									// LABEL ТЕКУЩЕГО СЧЕТА

	[Header("[FillingWorker]")]

	public GameObject BtnOpenWindowTakeOrderUI;					// КНОПКА ДЛЯ ОТКРЫТИЯ WindowTakeOrder
	public GameObject BtnHoseInUI;								// КНОПКА "Hose In" ДЛЯ FILLING WORKER
	public GameObject BtnHoseOutUI;								// КНОПКА "Hose Out" ДЛЯ FILLING WORKER
	public GameObject BtnKassaBtnUI;							// КНОПКА "KASSA" ДЛЯ FILLING WORKER
	public GameObject BtnToolsBtnUI;							// КНОПКА "TOOLS" ДЛЯ FILLING WORKER
	public GameObject BtnTakeMoneyBtnUI;						// КНОПКА "TAKE MONEY" ДЛЯ FILLING WORKER
	public GameObject BtnFixUI;									// КНОПКА "FIX" ДЛЯ FILLING WORKER
	public SpriteRenderer KassaSprite;

	public HoseFuel[] hoseFuels_Left;							// КОЛОНКИ СЛЕВА
	public HoseFuel[] hoseFuels_Right;							// КОЛОНКИ СПРАВА
	public HoseFuel[] hoseFuels_All;							// ВСЕ КОЛОНКИ

	[Header ("WindowTakeOrder")]

	public GameObject windowTakeOrder;							// WINDOW "TAKE ORDER"
	public UILabel order_orderNumUI;							// НОМЕР ЗАКАЗА	
	public UILabel order_LitersUI;								// ЛИТРЫ БЕНЗИНА
	public UILabel order_GasName;								// МАРКА БЕНЗИНА
	public UILabel order_CostUI;								// ЦЕНА БЕНЗИНА

	[Header("Bots")]

	public Bot_FillingWorker[] bots;							// СКРИПТ Bot_FillingWorker
	public Transform[] smokingPoints;							// ТОЧКИ КУДА ВЫХОДИТ БОТ КУРИТЬ

	[Header("Kassa")]

	public GameObject kassaUI;									
	public GameObject orderInKassaPrefab;
	public Transform ordersGrid;

	public int randomNumberOrder;

	[Header("HoseInfo")]
	public UI2DSprite[] hoseInfoSpritesUI;
	public Sprite[] infoSprites;

	/// <summary>
	/// Interval in seconds between calls to UpdateHosesInfo while the round runs.
	/// </summary>
	public float timeUpdateHosesInfo;
	/// <summary>
	/// Starts at zero, so the first refresh happens on the first frame after Open.
	/// </summary>
	private float curTimerUpdateHoseInfo;

	public UI2DSprite[] botInfoSpritesUI;
	public Sprite[] botInfoSprites;

	[Header("Branding")]
	public Material hatMaterial;
	public Color defaultColorHat;
	public Material labelMaterial;
	public Texture defaultTextureLabel;
	public Text[] gasStationNameTexts;
	public Material gasStationColorMaterial;
	public Color defaultGasStationColor;

	public Texture tex_Test;

	public void SetColorHats(Color _brandColor)
	{
		hatMaterial.color = _brandColor;
	}

	public void SetLabelTexture(Texture _labelTexture)
	{
		labelMaterial.mainTexture = _labelTexture;
	}

	public void SetGasStationName(string _name, Color _colorName)
	{
		foreach (Text _text in gasStationNameTexts)
		{
			_text.text = _name;
			_text.color = _colorName;
		}
	}

	public void SetGasStationColor(Color _colorStation)
	{
		gasStationColorMaterial.color = _colorStation;
	}

	void Awake ()
	{
		Instance = this;

		// Screen Always ON
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Time stays frozen until Open sets it back to 1, so scaled timers and physics do not move
		// before the round starts.
		Time.timeScale = 0;
	}
	
	void Start () 
	{
		windowTakeOrder.SetActive(false);
		kassaUI.SetActive(false);

		timeInSeconds = startLeftTime;									// ВРЕМЯ В СЕКУНДАХ	= СТАРТОВОЕ ВРЕМЯ В СЕКУНДАХ
		scoreLabel.text = "0";											// СЧЕТ = ПУСТО

		randomNumberOrder = Random.Range (1917, 9500);

		// MakeBrand.Instance must already exist when Start runs. A branded station uses the brand
		// colour for both the hats and the station material.
		MakeBrand instance = MakeBrand.Instance;
		if (instance.isBranded)
		{
			SetColorHats(instance.selectedBrandColor);
			SetLabelTexture(instance.selectedBrandIcon.texture);
			SetGasStationName(instance.nameOfBrand, Color.white);
			SetGasStationColor(instance.selectedBrandColor);
		}
		else
		{
			SetColorHats(defaultColorHat);
			SetLabelTexture(defaultTextureLabel);
			SetGasStationName("Service Station", Color.white);
			SetGasStationColor(defaultGasStationColor);
		}
	}



	void Update () 
	{
		// ЕСЛИ ИГРА НАЧАЛАСЬ
		if (isStarted == true)
		{
			// Time.deltaTime is scaled, so the clock stops whenever timeScale is 0.
			timeInSeconds -= Time.deltaTime;
			UpdateTime();
			if (timeInSeconds <= 0)
			{
				// GameOver clears isStarted, so it is called once; the hose info timer below still
				// runs for that final frame.
				GameOver();
			}

			curTimerUpdateHoseInfo -= Time.deltaTime;
			if (curTimerUpdateHoseInfo <= 0)
				{
				UpdateHosesInfo();
				curTimerUpdateHoseInfo = timeUpdateHosesInfo;
				}
		}
	}


	public void DestroyMap()
	{
	}

	public void Open()						// ОРКЫТЫЕ
	{		
		// Load All From Last Game
		locationNum = PlayerPrefs.GetInt("LocationNum", 0);
		int posNum = 0;
		// The level passed is always 0.
		FillingWorker.Instance.SetLevel(posNum);

		GasStation _tmpGasStation = NetworkOfGasStation.Instance.currentGasStation;

		// Each bot index i is used to read workplaces[i], hoseFuels_All[i], smokingPoints[i] and
		// botInfoSpritesUI[i], so each of these needs at least as many entries as bots.
		for (int i =0; i < bots.Length; i++)
		{
			if (_tmpGasStation.workplaces[i].slotType != TypeOfWorkPlace.Busy)
			{
				bots[i].gameObject.SetActive(false);
				botInfoSpritesUI[i].gameObject.SetActive(false);
			}
			else
			{
				// Bot Level
				int level = _tmpGasStation.workplaces[i].level - 1;
				// Bot Hose
				bots[i].hoseFuelForThisBot = hoseFuels_All[i];
				// Smoking Point
				bots[i].smokingPoint = smokingPoints[i];
				bots[i].SetLevel(level);
				bots[i].BotSetEnable();
			}
		}

		GyroChecker.Instance.SetGyroChecker();

		Time.timeScale = 1;							// TIME SCALE = 1
		isStarted = true;							// ИГРА НАЧАЛАСЬ
	}

	public void GameOver()						// КОНЕЦ ИГРЫ
	{
		Select3d.Instance.ShowGameOver();

		isStarted = false;							// ИГРА НЕ НАЧАЛАСЬ
		Time.timeScale = 0;							// TIME SCALE = 0
	}

	private void UpdateTime ()					// ОБНОВЛЕНИЕ ВРЕМЕНИ
	{
		// Example: 125.7 seconds gives minutes 2 and seconds 5, shown as "02:05". A small negative
		// remainder such as -0.3 truncates to 0 and shows "00:00".
		seconds = (int) (timeInSeconds % 60);
		minutes = (int) (timeInSeconds / 60);
		timerLabel.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
	}
	public void AddScore (int value) 			// ДОБАВЛЕНИЕ СЧЕТА
	{
		currentScore += value;
		scoreLabel.text = "" + currentScore;

		// The same value is added to the score label, to the currency through AddReward, and to
		// the best score records when a BestScore instance exists.
		AddReward(value);

		// ЕСЛИ МОЖНО ПОЛУЧИТЬ СЧЕТ
		if (BestScore.Instance) {
			// СОХРАНИТЬ СЧЕТ
			BestScore.Instance.SaveRecords (value);
		}
	}

	public void AddReward (int value)			// ДОБАВЛЕНИЕ СЧЕТА
	{	
		RewardedVideoController.Instance.AddCurrency(value, -1);
	}

	public HoseFuel GetHoseFuel(DirectionCar dir)
	{	
		// Picks the hose with the shortest queue; on a tie the first hose wins because the check
		// is strict. Starting at 99 means that if every queue holds 99 or more cars, index 0 is
		// returned.
		int tmpCarQueue = 99, index = 0;
		
		switch (dir)
		{
			case DirectionCar.Left:
				for (int i = 0; i < hoseFuels_Left.Length; i++)
				{
					if (hoseFuels_Left[i].carsInQueue.Count < tmpCarQueue)
					{
						tmpCarQueue = hoseFuels_Left[i].carsInQueue.Count;
						index = i;
					}	
				}
				return hoseFuels_Left[index];

			case DirectionCar.Right:
				for (int i = 0; i < hoseFuels_Right.Length; i++)
				{
					if (hoseFuels_Right[i].carsInQueue.Count < tmpCarQueue)
					{
						tmpCarQueue = hoseFuels_Right[i].carsInQueue.Count;
						index = i;
					}	
				}	
				return hoseFuels_Right[index];

			case DirectionCar.All:
				for (int i = 0; i < hoseFuels_All.Length; i++)
				{
					if (hoseFuels_All[i].carsInQueue.Count < tmpCarQueue)
					{
						tmpCarQueue = hoseFuels_All[i].carsInQueue.Count;
						index = i;
					}
				}	
				return hoseFuels_All[index];				
		}

		// Only reached for a direction value that none of the cases handle.
		return null;
	}


	public void BtnGiveGas(int numHoseFuel)
	{
		HoseFuel hoseFuel = hoseFuels_All[numHoseFuel];

		if (hoseFuel.bot != null)
		{
			hoseFuel.StartPourGas();
		}
		else
		{
			Debug.LogError("WTF?");
		}
	}

	public void GiveAllCarGas()
	{
		// Only hoses with no bot assigned are started here; hoses served by a bot go through
		// BtnGiveGas instead.
		foreach(HoseFuel _hose in hoseFuels_All)
		{
			if (_hose.bot == null)
			{
				_hose.StartPourGas();
			}
		}
	}

	public void WriteInOrder(Order _order)
	{
		order_orderNumUI.text = _order.orderNum;
		order_LitersUI.text = "" + _order.liters;
		order_GasName.text = _order.gasName;
		order_CostUI.text = "" + _order.cost;
	}

	public void BtnOpenKassa()
	{
		kassaUI.SetActive(true);
		UpdateKassa();
		Instance.BtnKassaBtnUI.SetActive(false);
		Select3d.Instance.JoyStick.SetActive(false);
	}

	public void BtnCloseKassa()
	{
		kassaUI.SetActive(false);
		FillingWorker.Instance.Check_isNeedGoInKassa();
		Instance.BtnKassaBtnUI.SetActive(FillingWorker.Instance.isNeedGoInKassa);
		Select3d.Instance.JoyStick.SetActive(true);
	}

	public void UpdateKassa()
	{
		// The list is rebuilt from scratch each time, so entries for hoses that have left
		// WaitGoToCashbox disappear.
		NGUITools.DestroyChildren(ordersGrid);

		foreach(HoseFuel _hose in hoseFuels_All)
		{
			// Only hoses with no bot that are waiting for the cash desk get an entry; each entry
			// keeps a reference to its hose.
			if (_hose.bot == null && _hose.state == ActionStates.WaitGoToCashbox)
			{
				GameObject _tmp = Instantiate(orderInKassaPrefab, ordersGrid);
				_tmp.GetComponent<OrderInKassa> ().WriteInOrder (_hose.currentOrder, _hose);
			}
		}

		
		ordersGrid.GetComponent<UIGrid>().enabled = true;
	}

	public void CheckIsLastOrderInKassa()
	{
		// Closes the desk when exactly one order entry is left under the grid.
		if (ordersGrid.childCount == 1)
		{
			BtnCloseKassa();
		}
	}

	public void UpdateHosesInfo()
	{
		for (int i=0; i < hoseFuels_All.Length; i++)
		{
			// Each listed state maps to a fixed slot in infoSprites (0 to 7), so infoSprites needs
			// eight entries. A state not listed leaves the icon unchanged. hoseInfoSpritesUI is
			// matched to hoseFuels_All by index.
			switch (hoseFuels_All[i].state)
			{
				case ActionStates.WaitCar:
					hoseInfoSpritesUI[i].sprite2D = infoSprites[0];
					break;
				case ActionStates.WaitCarIn:
					hoseInfoSpritesUI[i].sprite2D = infoSprites[1];
					break;
				case ActionStates.WaitForStartFixing:
					hoseInfoSpritesUI[i].sprite2D = infoSprites[2];
					break;	
				case ActionStates.WaitTakingMoney:
					hoseInfoSpritesUI[i].sprite2D = infoSprites[3];
					break;
				case ActionStates.WaitGoToCashbox:
					hoseInfoSpritesUI[i].sprite2D = infoSprites[4];
					break;
				case ActionStates.WaitCarOut:
					hoseInfoSpritesUI[i].sprite2D = infoSprites[5];
					break;
				case ActionStates.WaitTakingOrder:
					hoseInfoSpritesUI[i].sprite2D = infoSprites[6];
					break;	
				case ActionStates.WaitGearboxOpen:
					hoseInfoSpritesUI[i].sprite2D = infoSprites[7];
					break;						
			}
		}
	}

	public void BtnBot(int _numBot)
	{	
		if (bots[_numBot].isBotActive)
		{
			bots[_numBot].BotSetDisable();
		}
		else
		{
			bots[_numBot].BotSetEnable();
		}

		// The icon is chosen after the toggle: slot 0 if the bot is now active, slot 1 if it is
		// now inactive.
		botInfoSpritesUI[_numBot].sprite2D = botInfoSprites[bots[_numBot].isBotActive ? 0 : 1];
	}
}
