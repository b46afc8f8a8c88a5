/*
 * Checks the shift scene that opens when a station is entered. Each test calls Enter, which builds
 * the map, enters the station and runs the opening frames, sometimes narrowing the car route to
 * the CarLeft prefab with one car per route. The tests then act on pumps (HoseFuel) through taps,
 * player placement and direct state changes, and read pump states, orders, the cash desk, score
 * and timer. Order sets a pump up as if a car had been served and was waiting to pay, skipping the
 * driving and filling steps.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;
using static Play;

public class ShiftTests
{
    /// <summary>
    /// Skips ahead to the cashbox stage with a fixed order at the given cost. Only the cost varies
    /// between calls.
    /// </summary>
    static void Order(HoseFuel pump, float cost)
    {
        pump.state = ActionStates.WaitGoToCashbox;
        pump.currentOrder = new Order { orderNum = "# 1", gasName = "A-92", liters = 20, cost = cost };
    }

    [Fact]
    public void ShiftStartsWithABotOnEachBusySlot()
    {
        Game3d game = Enter(0);
        Assert.True(Shown("GameScreen") && Shown("JoyStick") && !Shown("SelectScreen"));
        Assert.Equal(new[] { 2, 1f }, game.bots.Take(2).Select(b => b.moneyMultiplier));
        Assert.Same(Pump(1), Pump(1).bot.hoseFuelForThisBot);
        // The first bot is active with its icon shown; no bot serves the third pump.
        Assert.True(game.bots[0].isBotActive && Shown("BotIcon1"));
        Assert.False(Shown("Bot2") || Shown("BotIcon2"));
        Assert.Null(Pump(2).bot);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("0", game.scoreLabel.text);
        Assert.Equal("Service Station", game.gasStationNameTexts[0].text);
        Assert.Equal(game.defaultColorHat, game.hatMaterial.color);
    }

    [Fact]
    public void PlayerServesACarFromQueueToCashDeskAndTheNextCarComes()
    {
        Enter(1, cars: "CarLeft");
        Run(0.2f);
        HoseFuel pump = Pump(0);
        CarFuelController car = pump.CFC;
        Assert.Equal(ActionStates.WaitCarIn, pump.state);
        // The car waits at pump 0 with its AI stopped.
        Assert.False(car.transform.parent.GetComponent<CarAIControl>().driving);

        // Places the player beside pump 0 so the pump's buttons appear.
        Place("Player", -10, 0);
        Tap("BtnHoseIn");
        TweenPosition hose = pump.hoses[pump.currentColumn].hoseEndTr.GetComponent<TweenPosition>();
        Assert.True(hose.enabled && Shown("HoseMarker"));
        Run(0.05f);
        Assert.True(Shown("BtnTakeOrder") && !Shown("BtnHoseIn"));
        // Adding 0.037 to every price makes liters × price run past two decimals, so the check
        // below proves cost is rounded to cents: round(liters × price × 100) / 100.
        foreach (GasTypes.GasType gas in GasTypes.Instance.gasTypes)
            gas.pricePerLiter += 0.037f;
        Tap("BtnTakeOrder");
        Order order = pump.currentOrder;
        Assert.Equal(order.orderNum, Get<UILabel>("OrderNum").text);
        Assert.StartsWith("# ", order.orderNum);
        Assert.InRange(order.liters, 20, 50);
        // The liters are already rounded to two decimals.
        Assert.Equal(order.liters, System.Math.Round(order.liters, 2), 3);
        Assert.Equal(GasTypes.Instance.gasTypes[pump.currentColumn].gasName, Get<UILabel>("OrderGas").text);
        Assert.Equal(order.cost.ToString(), Get<UILabel>("OrderCost").text);
        Assert.Equal(Mathf.Round(order.liters * GasTypes.Instance.gasTypes[pump.currentColumn].pricePerLiter * 100f) / 100f, order.cost);
        Tap("BtnAcceptOrder");
        Assert.False(Shown("TakeOrderWindow"));
        Run(0.05f);
        Tap("BtnTools");
        Run(0.05f);
        Assert.False(Shown("BtnTools") || Shown("BtnTakeOrder"));
        Tap("BtnFix");
        Run(0.5f);
        // Half a second into filling, the gauge is part full.
        Assert.InRange(pump.filligImage.fillAmount, 0.1f, 0.9f);
        RunUntil(() => pump.state == ActionStates.WaitTakingMoney, 3);
        // Filling ends at WaitTakingMoney within 3 seconds, with a full gauge.
        Assert.Equal(1, pump.filligImage.fillAmount);
        Run(0.05f);
        Tap("BtnTakeMoney");

        // The cash desk is at (0, -12).
        Place("Player", 0, -12);
        Tap("BtnKassa");
        Run(0.05f);
        Assert.Equal(order.orderNum, Get<UILabel>("RowNum").text);
        Tap("OrderRow(Clone)");
        Assert.False(Shown("KassaWindow"));
        // Score, currency and Records each gain the whole-number part of the cost.
        Assert.Equal((int)order.cost, Game3d.Instance.currentScore);
        Assert.Equal((int)order.cost, RewardedVideoController.Instance.currency);
        Assert.Equal((int)order.cost, PlayerPrefs.GetInt("Records"));

        Place("Player", -10, 0);
        Assert.False(Shown("HoseMarker"));
        Assert.NotEqual(new Vector3(), hose.to);
        Tap("BtnHoseOut");
        // Removing the hose resets its tween target to zero and returns the pump to WaitCar.
        Assert.Equal(new Vector3(), hose.to);
        Assert.Equal(ActionStates.WaitCar, pump.state);
        Run(0.05f);
        // The served car is destroyed a frame later (Unity's null check), and a different car
        // arrives within 3 seconds.
        Assert.False(car || Shown("BtnHoseOut"));
        RunUntil(() => pump.CFC != null && pump.CFC != car, 3);
    }

    [Fact]
    public void TheOrderWindowAcceptsAtItsPumpAfterThePlayerWalksOff()
    {
        Enter(1, cars: "CarLeft");
        Run(0.2f);
        Place("Player", -10, 0);
        Tap("BtnHoseIn");
        Run(0.05f);
        Tap("BtnTakeOrder");
        // The player walks away before accepting, yet the window still acts on pump 0, the pump it
        // was opened for.
        Place("Player", 0, -6);
        Tap("BtnAcceptOrder");
        Assert.Equal(ActionStates.WaitGearboxOpen, Pump(0).state);
    }

    [Fact]
    public void ScoreShowsAndPaysIntoCurrencyAndRecords()
    {
        Game3d game = Enter(0);
        game.AddScore(45);
        Assert.Equal("45", game.scoreLabel.text);
        Assert.Equal(45, RewardedVideoController.Instance.currency);
        Assert.Equal(45, PlayerPrefs.GetInt("Records"));
    }

    [Fact]
    public void PumpIconsFollowThePumpStates()
    {
        Game3d game = Enter(1, cars: "CarLeft");
        Run(1.2f);
        // After 1.2 seconds, pump 0 (with a car) and the idle pump 1 show different icons. The
        // icon tracks state changes made directly on the pump.
        Assert.Equal("PumpState1", game.hoseInfoSpritesUI[0].sprite2D.name);
        Assert.Equal("PumpState0", game.hoseInfoSpritesUI[1].sprite2D.name);
        Pump(1).state = ActionStates.WaitTakingMoney;
        Run(1);
        Assert.Equal("PumpState3", game.hoseInfoSpritesUI[1].sprite2D.name);
    }

    [Fact]
    public void TimeCountsDownAsMinutesAndSecondsUntilGameOver()
    {
        Game3d game = Enter(1);
        Run(0.55f);
        // After 0.55 seconds the clock reads 02:59, so the shift lasts 180 seconds.
        Assert.Equal("02:59", game.timerLabel.text);
        Engine.Run(180, 0.5f);
        Assert.True(Shown("GameOver") && !Shown("GameScreen"));
        // At game over, time is frozen and the shift is no longer started.
        Assert.Equal(0, Time.timeScale);
        Assert.False(game.isStarted);
    }

    [Fact]
    public void CarsTakeTheShortestQueueAndATieKeepsTheFirstPump()
    {
        Game3d game = Enter(1);
        foreach (HoseFuel pump in game.hoseFuels_All)
            pump.carsInQueue.Clear();
        // Null entries only pad the queue lengths: pump 0 gets 2, pump 2 gets 1, pump 1 stays
        // empty, so pump 1 is the shortest.
        Pump(0).carsInQueue.Enqueue(null);
        Pump(0).carsInQueue.Enqueue(null);
        Pump(2).carsInQueue.Enqueue(null);
        Assert.Same(Pump(1), game.GetHoseFuel(DirectionCar.All));
        Assert.Same(Pump(1), game.GetHoseFuel(DirectionCar.Right));
        Pump(1).carsInQueue.Enqueue(null);
        // Pump 1 now ties pump 2 at one car, and the earlier pump is kept.
        Assert.Same(Pump(1), game.GetHoseFuel(DirectionCar.Right));
    }

    [Fact]
    public void FillingStartsOnlyFromWaitForStartFixing()
    {
        Enter(1);
        Pump(0).state = ActionStates.WaitGearboxOpen;
        // In any other state the call is ignored; only WaitForStartFixing moves the pump to
        // Fixing.
        Pump(0).StartPourGas();
        Assert.Equal(ActionStates.WaitGearboxOpen, Pump(0).state);
        Pump(0).state = ActionStates.WaitForStartFixing;
        Pump(0).StartPourGas();
        Assert.Equal(ActionStates.Fixing, Pump(0).state);
    }

    [Fact]
    public void DeskListsOnlyPumpsWithoutABotWaitingAtTheCashbox()
    {
        Game3d game = Enter(0);
        // On station 0 the first two pumps have bots, which handle their own payments, so the desk
        // stays closed for them.
        Order(Pump(0), 30);
        Order(Pump(1), 40);
        FillingWorker.Instance.Check_isNeedGoInKassa();
        Assert.False(FillingWorker.Instance.isNeedGoInKassa || Kassa.Instance.isKassaEnable || game.KassaSprite.enabled);

        // Pump 2 has no bot, so its waiting order opens the desk and is the only row listed.
        Order(Pump(2), 50);
        FillingWorker.Instance.Check_isNeedGoInKassa();
        Assert.True(FillingWorker.Instance.isNeedGoInKassa && Kassa.Instance.isKassaEnable && game.KassaSprite.enabled);
        game.BtnOpenKassa();
        Assert.Equal("50", Get<UILabel>("RowCost").text);
        Assert.Single(Children("Orders"));
    }

    [Fact]
    public void DeskClosesOnlyAfterItsLastRow()
    {
        // On station 1 no pump has a bot, so both orders are listed.
        Game3d game = Enter(1);
        Order(Pump(0), 30);
        Order(Pump(1), 40);
        game.BtnOpenKassa();
        Tap("OrderRow(Clone)");
        Assert.True(Shown("KassaWindow"));
        Run(0.05f);
        // The first row pays and keeps the window open. The second, the last, closes it, and the
        // score totals 30 + 40 = 70.
        Tap("OrderRow(Clone)");
        Assert.False(Shown("KassaWindow"));
        Assert.Equal(70, game.currentScore);
    }
}
