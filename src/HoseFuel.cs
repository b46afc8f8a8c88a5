/*
 * Runs one fuel pump station as a state machine held in state. A car arrives (CarDrove), the hose
 * goes in (HoseIn), the order is accepted, tools are taken, and fuel is poured in Update until the
 * order's litres are reached. Money is then taken, and HoseOut releases the car and returns the
 * state to WaitCar. Outside callers drive the public methods, and OnTriggerStay lets the player or
 * this station's bot act on the current state. GenerateOrder must run before filling because it
 * sets maxFuel and currentOrder.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class HoseFuel : MonoBehaviour
{
    public ActionStates state;
    GasTypes GasTypesInstance;
    public bool enableLogs;
    /// <summary>
    /// Litres poured so far; reset to 0 in HoseIn and raised in Update while Fixing.
    /// </summary>
    float curFuel;
    /// <summary>
    /// Target litres for the current order, set only by GenerateOrder.
    /// </summary>
    float maxFuel;
    /// <summary>
    /// Car being served; null between cars, which makes Update hide every indicator.
    /// </summary>
    public CarFuelController CFC;

    [Header("PointsOfInterest")]
    public Transform liftSwitcher;
    public Transform gearbox;
    public Transform currentCar;

    [Header("Informatization")]
    public GameObject WaitingTakeOrder_Obj;
    public GameObject WaitingTakeMoney_Obj;
    public GameObject WaitingHoseIn_Obj;
    public GameObject WaitingHoseOut_Obj;
    public GameObject WaitingToolbox_Obj;
    public GameObject WaitingWait4Fix_Obj;
    public GameObject Filling_Obj;
    public Image filligImage;
    public UnityStandardAssets.Utility.WaypointCircuit circuit;
    public TweenPosition liftTween;

    /// <summary>
    /// Active from CarDrove until two seconds after HoseOut.
    /// </summary>
    public GameObject queueStopper;

    [System.Serializable]
    public class Hose
    {
        public Transform hoseEndTr;

        TweenPosition tweenPos;
        TweenRotation tweenRot;

        Vector3 startPos;
        Quaternion startRot;

        public void Init()
        {
            // Replaces the serialized transform with its HoseBoneEnd child, so Init must run once
            // per hose; a second call would search under the bone itself.
            hoseEndTr = hoseEndTr.Find("HoseBoneEnd");
            // HoseOut returns the end to the resting local pose recorded here.
            startPos = hoseEndTr.transform.localPosition;
            startRot = hoseEndTr.transform.localRotation;
            tweenPos = hoseEndTr.GetComponent<TweenPosition>();
            tweenRot = hoseEndTr.GetComponent<TweenRotation>();

        }
        public void HoseIn (Transform _tr)
        {
            tweenPos.from = startPos;
            // The target is converted into the local space of the end's parent, matching the local
            // startPos used as from.
            tweenPos.to = hoseEndTr.parent.InverseTransformPoint(_tr.position);
            tweenPos.ResetToBeginning();
            tweenPos.PlayForward();

            // Reparenting keeps the marker's world pose, so its localRotation becomes its rotation
            // relative to the hose parent, which the rotation tween then targets.
            _tr.SetParent(hoseEndTr.parent);

            tweenRot.from = startRot.eulerAngles;
            tweenRot.to = _tr.localRotation.eulerAngles;
            tweenRot.ResetToBeginning();
            tweenRot.PlayForward();

            // The marker is only a target and is removed one second later; the end keeps its
            // tweened pose.
            Destroy(_tr.gameObject, 1);
        }
        public void HoseOut()
        {
            // Starting from the current pose rather than the inserted one means a pull-out during
            // a running tween has no jump.
            tweenPos.from = hoseEndTr.transform.localPosition;
            tweenPos.to = startPos;
            tweenPos.ResetToBeginning();
            tweenPos.PlayForward();

            tweenRot.from = hoseEndTr.transform.localRotation.eulerAngles;
            tweenRot.to = startRot.eulerAngles;
            tweenRot.ResetToBeginning();
            tweenRot.PlayForward();
        }
    }

    /// <summary>
    /// Indexed by currentColumn, so it needs at least three entries for GenerateOrder's range of 0
    /// to 2.
    /// </summary>
    public Hose[] hoses;
    /// <summary>
    /// Hose used by the current car, kept so HoseOut pulls out the same one.
    /// </summary>
    Hose hoseInCar;

    [Header("Bot")]
    public Bot_FillingWorker bot;

    [Header("Order")]
    public int currentColumn;
    public Order currentOrder;
    public float speedFueling = 20;
    [SerializeField]
    public Queue<CarFuelController> carsInQueue = new Queue<CarFuelController>();

    [Header("Sounds")]
    public AudioSource sound_hoseIn;
    public AudioSource sound_hoseOut;
    public AudioSource sound_Filling;
    public AudioSource sound_FillingEnd;
    void Start()
    {
        if (enableLogs)
            Debug.Log("Action 1");
        state = ActionStates.WaitCar;
        GasTypesInstance = GasTypes.Instance;
        foreach (var hose in hoses)
            hose.Init();
        queueStopper.SetActive(false);
    }
    public void CarDrove(CarFuelController _cfc)
    {
        if (enableLogs)
            Debug.Log("Action 2");
        if (TutorialHelpScript.Instance.isTutorialActive)
            TutorialHelpScript.Instance.NextFrame();
        state = ActionStates.WaitCarIn;
        CFC = _cfc;
        currentCar = CFC.transform;
        // The stopper stays on while a car is being served.
        queueStopper.SetActive(true);
    }
    public void HoseIn()
    {
        if (enableLogs)
            Debug.Log("Action 3");
        if (TutorialHelpScript.Instance.isTutorialActive)
            TutorialHelpScript.Instance.NextFrame(CFC.coloredParts[0].gameObject);
        liftTween.PlayForward();
        if (CFC.isHaveCap)
            CFC.OpenCap();
        // Filling starts from zero for each car.
        curFuel = 0;
        // A temporary object placed at the car gives the hose end a target; Hose.HoseIn reparents
        // it and destroys it after a second.
        Transform hoseMarker = new GameObject("HoseMarker").transform;
        hoseMarker.position = currentCar.position;
        // The column picked by GenerateOrder decides which hose goes in.
        hoseInCar = hoses[currentColumn];
        hoseInCar.HoseIn(hoseMarker);
        state = ActionStates.WaitTakingOrder;
        StartCoroutine(AudioSourcePlay_Cor(sound_hoseIn, 0.3f));
        FillingWorker.Instance.Check_isNeedGoInKassa();

    }
    public void OrderAccepted()
    {
        if (enableLogs)
            Debug.Log("Action 4");
        if (TutorialHelpScript.Instance.isTutorialActive)
            TutorialHelpScript.Instance.NextFrame();
        state = ActionStates.WaitGearboxOpen;
    }
    public void GetTools()
    {
        if (enableLogs)
            Debug.Log("Action 5");
        if (TutorialHelpScript.Instance.isTutorialActive)
            TutorialHelpScript.Instance.NextFrame(CFC.coloredParts[0].gameObject);
        state = ActionStates.WaitForStartFixing;
    }
    public void StartPourGas()
    {
        if (enableLogs)
            Debug.Log("Action 6");
        // Calls in any other state only log; moving to Fixing also keeps a second call from
        // restarting the filling sound.
        if (state == ActionStates.WaitForStartFixing)
        {
            state = ActionStates.Fixing;
            if (CFC != null)
            {
                CFC.GetComponent<CarDamageGenerator>().SetRecover(true, speedFueling);
            }

            StartCoroutine(AudioSourcePlay_Cor(sound_Filling, 0));
        }

    }

    void Update()
    {
        if (CFC != null)
        {
            // Each waiting indicator is tied to one distinct state, so at most one is shown at a
            // time.
            WaitingTakeOrder_Obj.SetActive(state == ActionStates.WaitTakingOrder);
            WaitingTakeMoney_Obj.SetActive(state == ActionStates.WaitTakingMoney);
            WaitingHoseIn_Obj.SetActive(state == ActionStates.WaitCarIn);
            WaitingHoseOut_Obj.SetActive(state == ActionStates.WaitCarOut);
            WaitingToolbox_Obj.SetActive(state == ActionStates.WaitGearboxOpen);
            WaitingWait4Fix_Obj.SetActive(state == ActionStates.WaitForStartFixing);
            if (state == ActionStates.Fixing)
            {
                // Example: with speedFueling 20 and maxFuel 33.46, the tank fills after about 1.67
                // seconds of Fixing.
                curFuel += speedFueling * Time.deltaTime;
                // Leaving Fixing here means the tutorial step and the end sound run once per
                // order.
                if (curFuel >= maxFuel)
                {
                    if (TutorialHelpScript.Instance.isTutorialActive)
                        TutorialHelpScript.Instance.NextFrame(CFC.coloredParts[0].gameObject);
                    if (enableLogs)
                        Debug.Log("Action 7");
                    state = ActionStates.WaitTakingMoney;
                    sound_Filling.Stop();
                    StartCoroutine(AudioSourcePlay_Cor(sound_FillingEnd, 0.3f));
                }
                filligImage.fillAmount = curFuel / maxFuel;
                Filling_Obj.SetActive(true);
            }
            else
                Filling_Obj.SetActive(false);
        }
        else
        {
            // No car: every indicator is hidden.
            WaitingTakeOrder_Obj.SetActive(false);
            WaitingTakeMoney_Obj.SetActive(false);
            WaitingHoseIn_Obj.SetActive(false);
            WaitingHoseOut_Obj.SetActive(false);
            WaitingToolbox_Obj.SetActive(false);
            WaitingWait4Fix_Obj.SetActive(false);
            Filling_Obj.SetActive(false);
        }

    }

    public void TakeMoney()
    {
        if (enableLogs)
            Debug.Log("Action 8");
        if (TutorialHelpScript.Instance.isTutorialActive)
            TutorialHelpScript.Instance.NextFrame();
        state = ActionStates.WaitGoToCashbox;
        FillingWorker.Instance.Check_isNeedGoInKassa();
    }
    public void WaitHoseOut()
    {
        if (enableLogs)
            Debug.Log("Action 9");
        if (bot != null)
        {
            // Only with a bot: the order cost times the bot's multiplier is added, truncated by
            // the int cast, e.g. 33.46 × 1.5 = 50.19 gives 50.
            Game3d.Instance.AddScore((int)(currentOrder.cost * bot.moneyMultiplier));
        }

        if (TutorialHelpScript.Instance.isTutorialActive)
            TutorialHelpScript.Instance.NextFrame();
        state = ActionStates.WaitCarOut;
    }
    public void HoseOut()
    {
        if (enableLogs)
            Debug.Log("Action 10");
        if (TutorialHelpScript.Instance.isTutorialActive)
            TutorialHelpScript.Instance.NextFrame();
        liftTween.PlayReverse();
        hoseInCar.HoseOut();
        if (CFC.isHaveCap)
            CFC.CloseCap();
        // Dequeue throws on an empty queue; a head that differs from the served car is only
        // logged, and serving continues.
        if (carsInQueue.Dequeue() != CFC)
            Debug.LogError("Error");
        CFC.isFullFuel = true;
        // The car's parent holds the AI driver; enabling driving lets it leave, and the same
        // parent is passed to WaypointRoute.RemoveItem.
        CFC.transform.parent.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().SetDriving(true);
        WaypointRoute.Instance.RemoveItem(CFC.transform.parent.gameObject);
        // Clearing the car returns the station to waiting, and Update then hides all indicators.
        CFC = null;
        currentCar = null;
        state = ActionStates.WaitCar;
        StartCoroutine(AudioSourcePlay_Cor(sound_hoseOut, 0.3f));
        StartCoroutine(ActivateStopper());
    }
    IEnumerator ActivateStopper()
    {
        yield return new WaitForSeconds(2);
        queueStopper.SetActive(false);
    }
    /// <summary>
    /// Runs every physics step while something stays in the trigger, so the buttons follow state
    /// changes as they happen.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            FillingWorker.Instance.SetCurHose(this);
            if (CFC != null && state == ActionStates.WaitTakingMoney)
            {
                Game3d.Instance.BtnTakeMoneyBtnUI.SetActive(true);
            }
            else
            {
                Game3d.Instance.BtnTakeMoneyBtnUI.SetActive(false);
            }
            if (CFC != null && state == ActionStates.WaitForStartFixing)
            {
                Game3d.Instance.BtnFixUI.SetActive(true);
            }
            else
            {
                Game3d.Instance.BtnFixUI.SetActive(false);
            }
        }
        // Only the bot assigned to this station acts here; bots of other stations are ignored.
        if (col.CompareTag("Bot") && col.GetComponent<Bot_FillingWorker>() == bot)
        {
            bot.SetCurHose(this);
            if (CFC != null)
            {

                // The bot is asked to act on every step while the state holds; other states do
                // nothing.
                switch (state)
                {
                    case ActionStates.WaitForStartFixing:
                        bot.BtnGiveGas_Bot();
                        break;
                    case ActionStates.WaitTakingMoney:
                        bot.BtnTakeMoney_Bot();
                        break;
                }
            }

        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // With a bot assigned, the player leaving does not hide the shared buttons.
            if (bot != null)
                return;
            Game3d.Instance.BtnTakeMoneyBtnUI.SetActive(false);
            Game3d.Instance.BtnFixUI.SetActive(false);
        }
    }
    public void AddCarInQueue(CarFuelController _cfc)
    {
        carsInQueue.Enqueue(_cfc);
    }
    public void GenerateOrder(bool _isPlayer)
    {
        // Random.Range with ints excludes the maximum, so the column is 0, 1 or 2.
        currentColumn = UnityEngine.Random.Range(0, 3);
        // The column maps to a gas type through the current location's table.
        int type = GasTypesInstance.numbersForScene[Game3d.Instance.locationNum].numbers[currentColumn];
        maxFuel = UnityEngine.Random.Range(20f, 50f);
        // Rounds to two decimals: 33.4567 becomes 3345.67, rounds to 3346, then 33.46.
        maxFuel = Mathf.Round(maxFuel * 100f) / 100f;
        float _cost = GasTypesInstance.gasTypes[type].GenerateCost(maxFuel);
        _cost = Mathf.Round(_cost * 100f) / 100f;
        // The counter lives on Game3d, so every station draws order numbers from the same
        // sequence.
        Game3d.Instance.randomNumberOrder++;
        string orderNum = "# " + Game3d.Instance.randomNumberOrder;
        currentOrder = new Order();
        currentOrder.orderNum = orderNum;
        currentOrder.liters = maxFuel;
        currentOrder.gasName = GasTypesInstance.gasTypes[type].gasName;
        currentOrder.cost = _cost;
        // Only player orders are written to the order list; bot orders stay in currentOrder.
        if (_isPlayer)
            Game3d.Instance.WriteInOrder(currentOrder);
    }
    IEnumerator AudioSourcePlay_Cor(AudioSource _as,float _time)
    {
        yield return new WaitForSeconds(_time);
        _as.Play();
    }


}
