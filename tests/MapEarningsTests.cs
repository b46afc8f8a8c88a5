/*
 * Checks the map's cash box, casino and brand features by driving the live scene. Each test starts
 * with Map(), which resets the engine and the saved prefs, builds the map and runs one frame. The
 * test then taps objects by name, advances time with Run, and reads labels, shown objects,
 * component fields and PlayerPrefs. Map(clear: false) rebuilds the scene but keeps the prefs,
 * which checks that currency, records and timestamps survive a restart.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class MapEarningsTests
{
    // Central's workers have efficiency 75 and 25: 0.45 × 100 × 2 / 60 = 1.5 a second.
    const float Rate = 1.5f;

    static MapMoneyBox Box(int i) { return Get<MapMoneyBox>("MoneyBox" + i); }

    /// <summary>
    /// Writes the saved time stamp of box 0 as DateTime.ToBinary text, set the given number of
    /// seconds in the past. The box pays for the time away when it reads this stamp at start or on
    /// resume.
    /// </summary>
    static void LeftAgo(double seconds)
    {
        PlayerPrefs.SetString("MoneyBoxLastTime_GasStation_0", DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
    }

    [Fact]
    public void CashBoxEarnsWhileRunningAndCollectsIntoCurrencyAndRecords()
    {
        Map();
        // A fresh map starts with an empty box; only box 0 exists for the starting station.
        Assert.True(Box(0).currentMoney < 0.1f);
        Assert.False(Shown("CashBox1") || Shown("CashBox2"));
        Run(10);
        // Ten seconds at 1.5 a second gives 15. The 0.2 tolerance allows for time advancing in
        // whole frames, and the label shows the whole-number amount.
        Assert.Equal(Rate * 10, Box(0).currentMoney, 0.2f);
        Assert.Equal("15", Get<UILabel>("Cash0").text);

        // Collecting moves the whole amount into both the currency and the lifetime Records, and
        // empties the box.
        Tap("CashBox0");
        Assert.Equal(15, RewardedVideoController.Instance.currency);
        Assert.Equal(15, PlayerPrefs.GetInt("Records"));
        Assert.Equal(0, Box(0).currentMoney);

        // Rebuilding without clearing shows the currency was saved. The second collection adds
        // another 15, so Records reaches 30.
        Map(clear: false);
        Assert.Equal(15, RewardedVideoController.Instance.currency);
        Run(10);
        Tap("CashBox0");
        Assert.Equal(30, PlayerPrefs.GetInt("Records"));
    }

    [Fact]
    public void CashBoxPaysForTheTimeAwayAtStartAndOnResumeUpToItsCap()
    {
        Map();
        LeftAgo(60);
        Map(clear: false);
        // Sixty seconds away at 1.5 a second gives 90 on start.
        Assert.Equal(Rate * 60, Box(0).currentMoney, 1f);

        LeftAgo(100);
        Find("MoneyBox0").SendMessage("OnApplicationPause", false);
        // Resuming after 100 more seconds adds 150 to the 90 already held, which is 240, or Rate ×
        // 160. That is still under the cap, so the full marker stays hidden.
        Assert.Equal(Rate * 160, Box(0).currentMoney, 1f);
        Assert.False(Shown("Full0"));

        LeftAgo(86400);
        Find("MoneyBox0").SendMessage("OnApplicationPause", false);
        // A day away would give 86400 × 1.5 = 129600, which is clamped to the 500 cap. The full
        // marker replaces the coins, and further running adds nothing.
        Assert.Equal(500, Box(0).currentMoney);
        Assert.True(Shown("Full0") && !Shown("Coins0"));
        Run(1);
        Assert.Equal(500, Box(0).currentMoney);
    }

    [Fact]
    public void CasinoSpinSlowsStopsAndPaysItsReward()
    {
        Map();
        int ended = 0;
        // OnEnded is reached through the type, so the handler is removed afterwards; otherwise it
        // would stay attached in later tests.
        MapCasino.WheelOfFortuneEvent count = () => ended++;
        MapCasino.OnEnded += count;
        Tap("BtnCasino");
        Assert.True(Shown("CasinoInfo"));
        Tap("BtnSpin");
        RotateAround wheel = Get<RotateAround>("WheelDisc");
        float speed = wheel.speed;
        Run(1);
        // One second after the spin, the speed has dropped by more than 1 and is still turning.
        Assert.InRange(wheel.speed, 1, speed - 1);
        Run(2.5f);
        MapCasino.OnEnded -= count;

        Assert.False(Shown("Wheel"));
        // By 3.5 seconds the wheel has stopped, hidden itself and raised OnEnded exactly once.
        Assert.Equal(1, ended);
        int reward = MapCasino.Instance.resultReward;
        // Currency starts at 0 after the cleared map, so the whole balance equals the reward shown
        // as "+reward".
        Assert.InRange(reward, 100, 499);
        Assert.Equal("+" + reward, Get<UILabel>("Reward").text);
        Assert.Equal(reward, RewardedVideoController.Instance.currency);
        Tap("BtnCloseResult");
        Tap("BtnCloseCasino");
        Assert.False(Shown("CasinoResult") || Shown("CasinoInfo"));
    }

    [Fact]
    public void CasinoHighlightShowsWhileAnyItemIsAvailable()
    {
        Map();
        Assert.True(Shown("CasinoHighlight") && Shown("CasinoChip"));
        MapCasino casino = MapCasino.Instance;
        // Stamping each item's key with the current time and re-reading it puts all four items on
        // cooldown.
        foreach (TimeBasedItem item in new[] { casino.WheelTimeBasedItem, casino.customTBI, casino.free, casino.video })
        {
            PlayerPrefs.SetString(item.key, DateTime.Now.ToBinary().ToString());
            item.CheckLastTimeOnStart();
        }
        Run(0.05f);
        Assert.False(Shown("CasinoHighlight") || Shown("CasinoChip"));

        // A zero cooldown makes the video item available again, and one available item is enough
        // to bring the highlight back.
        casino.video.cooldownSeconds = 0;
        casino.video.CheckLastTimeOnStart();
        Run(0.05f);
        Assert.True(Shown("CasinoHighlight"));
    }

    [Fact]
    public void BrandIsChosenCreatedShownOnTheTopStationAndWornInGame3d()
    {
        Map();
        // 2000 is enough to pay for the station upgrade and the hire that follow.
        RewardedVideoController.Instance.AddCurrency(2000, -1);
        Tap("Station0");
        Tap("BtnUpgradeStation");
        Tap("BtnConfirmStationUpgrade");
        Tap("Workplace0");
        Tap("BtnConfirmWorker");
        Assert.True(Shown("BtnMakeBrand") && !Shown("BtnUpgradeStation"));

        Tap("BtnMakeBrand");
        // Tapping colour 1 after colour 0 moves the backlight. The name arrives through an OnInput
        // message, as typed text would.
        Tap("BrandColor0");
        Tap("BrandColor1");
        Tap("BrandIcon2");
        Tap("BrandName", "OnInput", "Sunrise");
        Assert.True(Shown("ColorBacklight1") && !Shown("ColorBacklight0") && Shown("IconBacklight2"));
        Tap("BtnCreateBrand");
        // Only the first slot, which holds the hired worker, carries the badge; the empty second
        // slot has no sprite.
        Assert.Equal("BadgeWing", Get<MapGasStationWorkPlace>("Workplace0").brandSpriteUI.sprite2D.name);
        Assert.Null(Get<MapGasStationWorkPlace>("Workplace1").brandSpriteUI.sprite2D);

        Tap("BtnEnterStation");
        Run(0.1f);
        Game3d game = Game3d.Instance;
        // The chosen colour, icon and name reach Game3d's hat and station materials, its label
        // texture and its second name text.
        Assert.Equal(new Color(0, 0, 1), game.hatMaterial.color);
        Assert.Equal(new Color(0, 0, 1), game.gasStationColorMaterial.color);
        Assert.Equal("IconWing", game.labelMaterial.mainTexture.name);
        Assert.Equal("Sunrise", game.gasStationNameTexts[1].text);
    }

    [Fact]
    public void ABrandCreatedWithOnlyAColourWearsTheFirstIcon()
    {
        Map();
        Tap("Station0");
        MakeBrand brand = MakeBrand.Instance;
        // With nothing chosen, colour 0 and icon 0 are backlit by default. Choosing only a colour
        // therefore keeps the first icon, IconDrop.
        Assert.True(brand.brandColorButtons[0].backlight.activeSelf && brand.brandIconButtons[0].backlight.activeSelf);
        brand.SelectCurrentBrandColor(2);
        brand.CreateBrand();
        Tap("BtnEnterStation");
        Run(0.1f);
        Assert.Equal("IconDrop", Game3d.Instance.labelMaterial.mainTexture.name);
    }

    [Fact]
    public void EnteringAStationSavesItsLocationAndLoadsGame3dBesideTheMap()
    {
        Map();
        // A non-zero value is planted so the test can see entering station 0 overwrite it with 0.
        PlayerPrefs.SetInt("LocationNum", 7);
        Tap("Station0");
        Tap("BtnEnterStation");
        // Game3d loads one frame after the tap, and the map stays loaded beside it.
        Assert.Null(Find("Game3d"));
        Run(0.05f);
        Assert.Equal(0, PlayerPrefs.GetInt("LocationNum"));
        Assert.NotNull(Find("Game3d"));
        Assert.True(Shown("Station0"));
    }
}
