using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static Play;

public class BotsAndSceneryTests
{
    [Fact]
    public void HiredBotServesItsPumpAlonePayingWithItsMultiplier()
    {
        Game3d game = Enter(0, cars: "CarLeft");
        RunUntil(() => Pump(0).CFC != null, 1);
        CarFuelController car = Pump(0).CFC;
        RunUntil(() => game.currentScore > 0);
        Assert.Equal((int)(Pump(0).currentOrder.cost * 2), game.currentScore);
        Assert.True(car.GetComponent<CarDamageGenerator>().isRecover);
        RunUntil(() => !car);
    }

    [Fact]
    public void TappingABotIconTurnsItOffAndLeavesItsPumpToThePlayer()
    {
        Game3d game = Enter(0, cars: "CarLeft");
        Tap("BotIcon0");
        Assert.False(game.bots[0].isBotActive);
        Assert.Null(Pump(0).bot);
        Assert.Equal("BotOff", game.botInfoSpritesUI[0].sprite2D.name);

        Run(5);
        Assert.Equal(ActionStates.WaitCarIn, Pump(0).state);
        Place("Player", -10, 0);
        Assert.True(Shown("BtnHoseIn"));

        Tap("BotIcon0");
        Assert.Same(game.bots[0], Pump(0).bot);
        Assert.Equal("BotOn", game.botInfoSpritesUI[0].sprite2D.name);
    }

    [Fact]
    public void ABotTurnedOffAtTheCashDeskLeavesItsOrderToThePlayer()
    {
        Game3d game = Enter(0, cars: "CarLeft");
        RunUntil(() => Pump(0).state == ActionStates.WaitGoToCashbox);
        Tap("BotIcon0");
        Place("Bot0", 0, -12);
        Place("Player", 0, -12);
        Assert.Equal(ActionStates.WaitGoToCashbox, Pump(0).state);
        Tap("BtnKassa");
        Tap("OrderRow(Clone)");
        Assert.Equal((int)Pump(0).currentOrder.cost, game.currentScore);
    }

    [Fact]
    public void TutorialRunsThroughThePumpStepsOnTheFirstRunOnly()
    {
        Enter(1, firstRun: true);
        TutorialHelpScript tutorial = TutorialHelpScript.Instance;
        Assert.True(Shown("TutorialWindow") && tutorial.tween_Open.enabled);
        Assert.Equal(1, WaypointRoute.Instance.itemPerRoute);
        RunUntil(() => Game3d.Instance.hoseFuels_All.Any(p => p.CFC != null), 1);
        HoseFuel pump = Game3d.Instance.hoseFuels_All.First(p => p.CFC != null);
        Assert.Equal("Hose in", tutorial.label.text);

        pump.HoseIn();
        Outline outline = pump.CFC.coloredParts[0].GetComponent<Outline>();
        Assert.Equal(Color.green, outline.OutlineColor);
        Assert.True(outline.enabled);
        pump.GenerateOrder(true);
        pump.OrderAccepted();
        Assert.False(outline.enabled);
        pump.GetTools();
        pump.StartPourGas();
        RunUntil(() => pump.state == ActionStates.WaitTakingMoney, 3);
        pump.TakeMoney();
        pump.WaitHoseOut();
        Assert.Equal("Hose out", tutorial.label.text);
        pump.HoseOut();
        Assert.Equal("Well done", tutorial.label.text);
        Assert.True(tutorial.tween_Close.enabled && !tutorial.enabled);
        Assert.Equal(3, WaypointRoute.Instance.itemPerRoute);
        Run(9.5f);
        Assert.True(tutorial.tutorialContainer);
        Run(1);
        Assert.False(tutorial.tutorialContainer);

        Map(clear: false);
        Tap("Station1");
        Tap("BtnEnterStation");
        Run(0.1f);
        Assert.False(Shown("TutorialWindow") || TutorialHelpScript.Instance.enabled);
        Assert.Equal(3, WaypointRoute.Instance.itemPerRoute);
    }

    [Fact]
    public void TouchButtonsDriveTheAxesAndTheSelectionScreenSwitches()
    {
        Enter(1);
        Vector3 start = Find("Player").transform.position;
        Tap("AxisRight", "OnPress", true);
        Assert.Equal(0.15f, CrossPlatformInputManager.GetAxis("Horizontal"), 3);
        Run(1);
        Assert.Equal(start.x + 3, Find("Player").transform.position.x, 1);
        Tap("AxisRight", "OnPress", false);
        Tap("AxisLeft", "OnPress", true);
        Assert.Equal(-0.15f, CrossPlatformInputManager.GetAxis("Horizontal"), 3);
        Find("AxisLeft").SetActive(false);
        Assert.False(CrossPlatformInputManager.AxisExists("Horizontal"));

        Input.gyro.enabled = true;
        GyroChecker.Instance.isGyro = true;
        GyroChecker.Instance.SelectTouch();
        GyroChecker.Instance.SetGyroChecker();
        Assert.False(Input.gyro.enabled);

        Select3d select = Select3d.Instance;
        select.SwitchRight();
        Assert.Equal(0, select.itemIndex);
        select.SwitchLeft();
        Assert.True(select.itemIndex == 6 && select.selectItems[6].activeSelf && !select.selectItems[0].activeSelf);
        select.ShowSelectControls();
        Assert.True(Shown("Controls") && !Shown("GameScreen"));
        select.ShowSelect();
        Assert.True(Shown("SelectScreen") && !Shown("Controls"));
        select.JoyStickOff();
        Assert.False(Shown("JoyStick"));
    }

    [Fact]
    public void ReleasingAnAxisButtonStepsItBackTowardZero()
    {
        Enter(1);
        for (int i = 0; i < 3; i++)
            Tap("AxisUp", "OnPress", true);
        Tap("AxisUp", "OnPress", false);
        Assert.Equal(0.3f, CrossPlatformInputManager.GetAxis("Vertical"), 3);
    }

    [Fact]
    public void SoundPlayerPlaysLoopsDelaysStopsAndMutes()
    {
        Enter(1);
        SoundPlayer player = SoundPlayer.Instance;
        AudioClip[] clips = Resources.LoadAll("Sounds").Cast<AudioClip>().ToArray();
        AudioClip click = clips[0], engine = clips[1];

        player.PlaySound(click);
        Assert.True(Shown("OneShotObject_Click"));
        Run(0.3f);
        Assert.False(Shown("OneShotObject_Click"));

        player.PlayLoopSound(engine);
        player.PlayLoopSound(click);
        Assert.Equal("Engine", player.loopSoundSource.clip.name);
        player.PlayLoopSound(click, 0, "car");
        Assert.True(Get<AudioSource>("LoopSoundObject_car").isPlaying);
        player.SetLoopVolume(0.3f);
        player.SetLoopPitch(0.5f);
        Assert.Equal(0.3f, Get<AudioSource>("LoopSoundObject_car").volume);
        Assert.Equal(0.5f, player.loopSoundSource.pitch);
        player.StopLoopSound("car");
        Run(0.05f);
        Assert.False(Shown("LoopSoundObject_car"));

        player.StopLoopSound();
        player.PlayLoopSound(engine, 0.5f);
        Assert.False(player.loopSoundSource.isPlaying);
        Run(0.6f);
        Assert.True(player.loopSoundSource.isPlaying);
        player.StopLoopSound();
        player.PlayLoopSound(engine, 0.5f);
        player.StopLoopSound();
        Run(0.6f);
        Assert.False(player.loopSoundSource.isPlaying);

        player.MuteSounds(true);
        Assert.True(player.sources.All(s => s.mute));
        string missing = Path.Combine(Path.GetTempPath(), "Missing.wav");
        File.Copy(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Sounds", "Click.wav"), missing, true);
        player.PlaySound(new AudioClip(missing));
        player.PlayLoopSound(null);
        Assert.False(Shown("OneShotObject_Missing"));
    }

    [Fact]
    public void SceneryKeepsOneParkedCarHidesTheBushAndTeleportsThePlayer()
    {
        Enter(1);
        Run(0.1f);
        foreach (CarParking parking in Engine.objects.Select(o => o.GetComponent<CarParking>()).Where(p => p))
        {
            Assert.Single(Enumerable.Range(0, parking.transform.childCount).Select(parking.transform.GetChild));
            Assert.Contains(parking.car, parking.cars);
        }
        Assert.False(Get<Renderer>("Bush").enabled);
        Place("Player", 30, 0);
        Assert.Equal(-6, Find("Player").transform.position.z);
    }
}
