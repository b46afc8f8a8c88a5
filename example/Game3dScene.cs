using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using static Scene;

/// <summary>
/// Builds the GAME3D scene in code: three pumps at x -10, 0 and 10, the cash desk behind them, the
/// bots' smoking points in front, and the car route beyond.
/// </summary>
public static class Game3dScene
{
    /// <summary>
    /// Cars are built under the hidden Prefabs object, so each one stays inactive and serves as a
    /// template for the route.
    /// </summary>
    static GameObject Car(GameObject prefabs, string name, DirectionCar direction)
    {
        GameObject car = Child(prefabs, name);
        car.AddComponent<CarAIControl>();
        CarFuelController fuel = Add<CarFuelController>(car, "Fuel");
        fuel.gameObject.AddComponent<CarDamageGenerator>();
        fuel.direction = direction;
        // Only the Body renderer is listed as a colored part.
        fuel.coloredParts = new Renderer[] { Add<Renderer>(car, "Body") };
        fuel.isHaveCap = true;
        // The opened cap starts hidden, so a car arrives with its cap shut.
        fuel.openedCap = Hidden(car, "OpenedCap");
        return car;
    }

    /// <summary>
    /// Pump i sits at x = 10 * (i - 1): -10, 0 and 10 for i = 0, 1 and 2.
    /// </summary>
    static HoseFuel Pump(GameObject root, int i, WaypointCircuit circuit)
    {
        // A 6-wide trigger box around the pump is set up on the next line.
        HoseFuel pump = Add<HoseFuel>(root, "Pump" + i, 10 * (i - 1));
        Box(pump.gameObject, 6);
        pump.liftSwitcher = Child(pump.gameObject, "LiftSwitcher" + i).transform;
        pump.gearbox = Child(pump.gameObject, "Gearbox" + i).transform;
        pump.WaitingTakeOrder_Obj = Hidden(pump.gameObject, "WaitingTakeOrder" + i);
        pump.WaitingTakeMoney_Obj = Hidden(pump.gameObject, "WaitingTakeMoney" + i);
        pump.WaitingHoseIn_Obj = Hidden(pump.gameObject, "WaitingHoseIn" + i);
        pump.WaitingHoseOut_Obj = Hidden(pump.gameObject, "WaitingHoseOut" + i);
        pump.WaitingToolbox_Obj = Hidden(pump.gameObject, "WaitingToolbox" + i);
        pump.WaitingWait4Fix_Obj = Hidden(pump.gameObject, "WaitingFix" + i);
        pump.Filling_Obj = Hidden(pump.gameObject, "Filling" + i);
        pump.filligImage = Add<Image>(pump.Filling_Obj, "FillImage" + i);
        pump.circuit = circuit;
        // The lift tween starts disabled and aims one unit up on y.
        pump.liftTween = Disabled<TweenPosition>(Child(pump.gameObject, "Lift" + i));
        pump.liftTween.to = new Vector3(0, 1, 0);
        pump.queueStopper = Child(pump.gameObject, "Stopper" + i);
        pump.hoses = new HoseFuel.Hose[3];
        for (int j = 0; j < 3; j++)
        {
            // The three hoses sit at x -1, 0 and 1 on the pump. Each hose end is the Hose object
            // above the bone, not the bone itself.
            GameObject bone = Child(Child(pump.gameObject, "Hose" + j, j - 1), "HoseBoneEnd");
            // Both bone tweens start disabled.
            Disabled<TweenPosition>(bone);
            Disabled<TweenRotation>(bone);
            pump.hoses[j] = new HoseFuel.Hose { hoseEndTr = bone.transform.parent };
        }
        pump.sound_hoseIn = pump.gameObject.AddComponent<AudioSource>();
        pump.sound_hoseOut = pump.gameObject.AddComponent<AudioSource>();
        pump.sound_Filling = pump.gameObject.AddComponent<AudioSource>();
        pump.sound_FillingEnd = pump.gameObject.AddComponent<AudioSource>();
        return pump;
    }

    static GameObject AxisButton(GameObject joyStick, string name, string axis, float value)
    {
        AxisTouchButtonNGUI button = Add<AxisTouchButtonNGUI>(joyStick, name);
        button.axisName = axis;
        button.axisValue = value;
        return button.gameObject;
    }

    public static void Build()
    {
        // The root stays inactive while it is built, so no component's Awake or OnEnable runs
        // until every field is set. The last line switches it on.
        GameObject root = new GameObject("GAME3D");
        root.SetActive(false);
        GameObject prefabs = Hidden(root, "Prefabs");

        Game3d game = Child(root, "Game3d").AddComponent<Game3d>();
        // The player starts at z -6, in front of the cash desk at z -12. Respawn uses the same
        // spot.
        FillingWorker worker = Child(root, "Player", 0, -6).AddComponent<FillingWorker>();
        game.player = worker.gameObject;
        game.player.tag = "Player";
        // This holds a single speed entry, so there is one level.
        worker.speedByLevel = new float[] { 20 };
        Box(game.player, 1);
        TP tp = game.player.AddComponent<TP>();
        tp.player = game.player;
        tp.respawn = Child(root, "Respawn", 0, -6);
        // The teleport zone sits at x 30, past the right pump. The TriggerTP tag marks it.
        GameObject teleport = Child(root, "TeleportZone", 30);
        teleport.tag = "TriggerTP";
        Box(teleport, 4);

        // The screens: selection, game, controls and game over.
        Select3d select = Child(root, "Select").AddComponent<Select3d>();
        select.selectContainer = Window(root, "SelectScreen");
        // This count of 7 must match the Item0 to Item6 children made below.
        select.selectItems = new GameObject[7];
        for (int i = 0; i < 7; i++)
            select.selectItems[i] = Hidden(select.selectContainer, "Item" + i);
        Button(select.selectContainer, "BtnLeft", select, "SwitchLeft");
        Button(select.selectContainer, "BtnRight", select, "SwitchRight");
        Button(select.selectContainer, "BtnControls", select, "ShowSelectControls");
        select.controlContainer = Window(root, "Controls");
        GyroChecker gyro = Child(root, "Gyro").AddComponent<GyroChecker>();
        Button(select.controlContainer, "BtnTouch", gyro, "SelectTouch");
        Button(select.controlContainer, "BtnBack", select, "ShowSelect");
        select.endGameContainer = Window(root, "GameOver");
        Label(select.endGameContainer, "GameOverText", "Time is up");
        select.JoyStick = Child(root, "JoyStick");
        AxisButton(select.JoyStick, "AxisLeft", "Horizontal", -1);
        AxisButton(select.JoyStick, "AxisRight", "Horizontal", 1);
        AxisButton(select.JoyStick, "AxisUp", "Vertical", 1);
        AxisButton(select.JoyStick, "AxisDown", "Vertical", -1);
        Button(select.JoyStick, "BtnJoyStickOff", select, "JoyStickOff");

        GameObject hud = select.gameContainer = Window(root, "GameScreen");
        game.timerLabel = Label(hud, "Timer");
        game.startLeftTime = 180;
        game.scoreLabel = Label(hud, "Score");
        game.BtnHoseInUI = Button(hud, "BtnHoseIn", worker, "BtnHoseIn").gameObject;
        game.BtnOpenWindowTakeOrderUI = Button(hud, "BtnTakeOrder", worker, "BtnTakeOrder").gameObject;
        game.BtnToolsBtnUI = Button(hud, "BtnTools", worker, "BtnTools").gameObject;
        game.BtnHoseOutUI = Button(hud, "BtnHoseOut", worker, "BtnHoseOut").gameObject;
        game.BtnTakeMoneyBtnUI = Button(hud, "BtnTakeMoney", worker, "BtnTakeMoney").gameObject;
        game.BtnFixUI = Button(hud, "BtnFix", game, "GiveAllCarGas").gameObject;
        game.BtnKassaBtnUI = Button(hud, "BtnKassa", game, "BtnOpenKassa").gameObject;
        // Every action button starts hidden.
        foreach (GameObject button in new[] { game.BtnHoseInUI, game.BtnOpenWindowTakeOrderUI, game.BtnToolsBtnUI, game.BtnHoseOutUI, game.BtnTakeMoneyBtnUI, game.BtnFixUI, game.BtnKassaBtnUI })
            button.SetActive(false);

        GameObject order = game.windowTakeOrder = Window(root, "TakeOrderWindow");
        game.order_orderNumUI = Label(order, "OrderNum");
        game.order_LitersUI = Label(order, "OrderLiters");
        game.order_GasName = Label(order, "OrderGas");
        game.order_CostUI = Label(order, "OrderCost");
        Button(order, "BtnAcceptOrder", worker, "BtnOrderAccepted");

        // The cash desk and its list of orders.
        Kassa kassa = Add<Kassa>(root, "Kassa", 0, -12);
        Box(kassa.gameObject, 4);
        game.KassaSprite = Add<SpriteRenderer>(kassa.gameObject, "KassaSign");
        game.KassaSprite.enabled = false;
        game.kassaUI = Window(root, "KassaWindow");
        // Rows in the cash desk window are laid out by a UIGrid.
        game.ordersGrid = Add<UIGrid>(game.kassaUI, "Orders").transform;
        game.ordersGrid.gameObject.AddComponent<UICenterOnClick>();
        Button(game.kassaUI, "BtnCloseKassa", game, "BtnCloseKassa");
        // This is the row template. Binding the click to the row itself sends BtnClick to that
        // row.
        OrderInKassa row = Add<OrderInKassa>(prefabs, "OrderRow");
        Bind(row.gameObject, row, "BtnClick");
        row.order_orderNumUI = Label(row.gameObject, "RowNum");
        row.order_LitersUI = Label(row.gameObject, "RowLiters");
        row.order_GasName = Label(row.gameObject, "RowGas");
        row.order_CostUI = Label(row.gameObject, "RowCost");
        game.orderInKassaPrefab = row.gameObject;

        // The pumps, their bots and their status icons.
        WaypointRoute route = Add<WaypointRoute>(root, "Route", 0, 30);
        WaypointCircuit circuit = route.gameObject.AddComponent<WaypointCircuit>();
        game.hoseFuels_All = new HoseFuel[3];
        game.bots = new Bot_FillingWorker[3];
        game.smokingPoints = new Transform[3];
        game.hoseInfoSpritesUI = new UI2DSprite[3];
        game.botInfoSpritesUI = new UI2DSprite[3];
        for (int i = 0; i < 3; i++)
        {
            game.hoseFuels_All[i] = Pump(root, i, circuit);
            // The smoking point and the bot share a spot, x -10, 0 or 10 at z 12, so each bot
            // starts at its point in line with its pump.
            game.smokingPoints[i] = Child(root, "SmokingPoint" + i, 10 * (i - 1), 12).transform;
            Bot_FillingWorker bot = game.bots[i] = Add<Bot_FillingWorker>(root, "Bot" + i, 10 * (i - 1), 12);
            bot.gameObject.tag = "Bot";
            Box(bot.gameObject, 1);
            // There are four multipliers, from 1 to 2.5 in steps of 0.5.
            bot.moneyMultipliers = new[] { 1, 1.5f, 2, 2.5f };
            game.hoseInfoSpritesUI[i] = Add<UI2DSprite>(hud, "PumpIcon" + i);
            game.botInfoSpritesUI[i] = Add<UI2DSprite>(hud, "BotIcon" + i);
            game.botInfoSpritesUI[i].gameObject.AddComponent<BotInfoUI>().numBot = i;
        }
        // Pump 0 serves the left side and pumps 1 and 2 the right. CarLeft and CarRight below pick
        // a side, and CarAny takes either.
        game.hoseFuels_Left = new[] { game.hoseFuels_All[0] };
        game.hoseFuels_Right = new[] { game.hoseFuels_All[1], game.hoseFuels_All[2] };
        // There are eight state sprites, PumpState0 to PumpState7.
        game.infoSprites = new Sprite[8];
        for (int i = 0; i < 8; i++)
            game.infoSprites[i] = Art("PumpState" + i);
        game.botInfoSprites = new[] { Art("BotOn"), Art("BotOff") };
        foreach (UI2DSprite icon in game.botInfoSpritesUI)
            icon.sprite2D = game.botInfoSprites[0];
        game.timeUpdateHosesInfo = 1;

        route.itemPerRoute = 3;
        route.carPrefabs = new[] { Car(prefabs, "CarLeft", DirectionCar.Left), Car(prefabs, "CarRight", DirectionCar.Right), Car(prefabs, "CarAny", DirectionCar.All) };
        GasTypes gas = Child(root, "GasTypes").AddComponent<GasTypes>();
        gas.gasTypes = new[] { new GasTypes.GasType { gasName = "A-92", pricePerLiter = 1.2f }, new GasTypes.GasType { gasName = "A-95", pricePerLiter = 1.5f }, new GasTypes.GasType { gasName = "Diesel", pricePerLiter = 1.1f } };
        // The scene offers gas types 0, 1 and 2, indexes into gasTypes above.
        gas.numbersForScene = new[] { new GasTypes.NumbersForScene { numbers = new[] { 0, 1, 2 } } };

        // Branding.
        game.hatMaterial = new Material { name = "Hat" };
        game.labelMaterial = new Material { name = "Label" };
        game.gasStationColorMaterial = new Material { name = "StationColor" };
        game.defaultColorHat = new Color(0.2f, 0.4f, 0.2f);
        game.defaultTextureLabel = new Texture { name = "DefaultLabel" };
        game.defaultGasStationColor = new Color(0.8f, 0.8f, 0.8f);
        game.gasStationNameTexts = new[] { Add<Text>(root, "StationSign0"), Add<Text>(root, "StationSign1") };

        // The in-game tutorial.
        TutorialHelpScript tutorial = Child(root, "Tutorial").AddComponent<TutorialHelpScript>();
        tutorial.tutorialContainer = Window(root, "TutorialWindow");
        tutorial.tween_Open = Disabled<TweenPosition>(tutorial.tutorialContainer);
        tutorial.tween_Close = Disabled<TweenPosition>(tutorial.tutorialContainer);
        tutorial.label = Label(tutorial.tutorialContainer, "TutorialText");
        // texts and tutorialObjects run in parallel, nine entries each. Step 6, "Pay at the cash
        // desk", points at the cash desk and every other step at pump 0. Keep both lists the same
        // length.
        tutorial.texts = new[] { "A car is coming", "Hose in", "Take the order", "Get the tools", "Press fix", "Take the money", "Pay at the cash desk", "Hose out", "Well done" };
        GameObject pump0 = game.hoseFuels_All[0].gameObject;
        tutorial.tutorialObjects = new[] { pump0, pump0, pump0, pump0, pump0, pump0, kassa.gameObject, pump0, pump0 };

        // Sounds and scenery.
        SoundPlayer sounds = Child(root, "Sounds").AddComponent<SoundPlayer>();
        sounds.oneShotSoundsSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.loopSoundSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.sources = new[] { sounds.oneShotSoundsSource, sounds.loopSoundSource };
        for (int i = 0; i < 2; i++)
        {
            // The two parkings sit at x -10 and 10, z -25.
            CarParking parking = Add<CarParking>(root, "Parking" + i, 20 * i - 10, -25);
            parking.cars = new[] { Child(parking.gameObject, "ParkedCarA" + i), Child(parking.gameObject, "ParkedCarB" + i), Child(parking.gameObject, "ParkedCarC" + i) };
        }
        Add<Renderer>(root, "Bush", -20, -20).gameObject.AddComponent<HideRendererOnStart>();

        // This wakes every component built above at once.
        root.SetActive(true);
    }
}
