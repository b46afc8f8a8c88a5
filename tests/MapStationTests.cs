/*
 * Checks the map's station panel, slot dialogs, upgrade and hire costs, the map tutorial,
 * network-wide maxima, and the CustomTools grid helpers. Each test builds a fresh map with Map().
 * It selects stations and slots by tapping their named objects and inspects the panel's labels,
 * sprites and star rows. Most checks read the NetworkOfGasStation singleton's stations and
 * workplaces to confirm the saved data changed as the UI shows. Currency starts at 0, so tests
 * grant it with AddCurrency before buying.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MapStationTests
{
    /// <summary>
    /// Fetches the panel's slot widget by index; the widgets show whichever station is currently
    /// selected.
    /// </summary>
    static MapGasStationWorkPlace Slot(int i) { return Get<MapGasStationWorkPlace>("Workplace" + i); }

    [Fact]
    public void SelectingAStationFillsThePanelAndTappingAgainDeselects()
    {
        Map();
        Tap("Station0");
        Assert.True(Shown("Highlight0") && Shown("StationInfo"));
        Assert.Equal("Central", Get<UILabel>("StationName").text);
        List<GameObject> stars = Children("StationStars");
        // Central has four star places, three of them lit.
        Assert.Equal(4, stars.Count);
        Assert.Equal(3, stars.Count(s => s.GetComponent<MapWorkplaceStar>().isEnable));
        Assert.Equal("Alex", Slot(0).workerNameLabel.text);
        Assert.Equal("Worker3", Slot(0).workerSpriteUI.sprite2D.name);
        Assert.Equal("Locked", Slot(2).workPlaceSpriteUI.sprite2D.name);
        // The preview of level 4 shows slot 2 open.
        Tap("BtnUpgradeStation");
        // The current level shows slot 2 locked, while the next-level column shows it open. The
        // upgrade costs 300.
        Assert.Equal("Locked", Children("CurrentLevel")[2].GetComponent<MapGasStationWorkplaceUpgradeInfo>().workplaceSpriteUI.sprite2D.name);
        Assert.Equal("WorkPlace", Children("NextLevel")[2].GetComponent<MapGasStationWorkplaceUpgradeInfo>().workplaceSpriteUI.sprite2D.name);
        Assert.Equal("300", Get<UILabel>("UpgradePrice").text);
        Assert.True(Shown("BtnUpgradeStation") && !Shown("BtnMakeBrand"));

        Tap("Station1");
        Assert.True(Shown("Highlight1") && !Shown("Highlight0"));
        // Tapping the selected station again hides its highlight and panel and clears the current
        // station.
        Tap("Station1");
        Assert.False(Shown("Highlight1") || Shown("StationInfo"));
        Assert.Null(NetworkOfGasStation.Instance.currentGasStation);
    }

    [Fact]
    public void TappingASlotOpensTheDialogThatItsStateCallsFor()
    {
        Map();
        Tap("Station0");
        // A locked slot shows the upgrade warning instead of a worker dialog.
        Tap("Workplace2");
        Assert.True(Shown("UpgradeWarning"));
        // Central's first slot opens no worker dialog.
        Tap("Workplace0");
        Assert.False(Shown("WorkerUpgrade"));
        Tap("Workplace1");
        // An occupied slot opens the upgrade form at a price of 200.
        Assert.True(Shown("UpgradeTitle") && !Shown("HireTitle"));
        Assert.Equal("200", Get<UILabel>("WorkerPrice").text);

        Tap("Station1");
        Tap("Workplace0");
        // The empty first slot on Highway opens the hire form. It previews the change from an
        // empty workplace at 0% to Worker1 at 25%.
        Assert.True(Shown("HireTitle") && !Shown("UpgradeTitle"));
        Assert.Equal("200", Get<UILabel>("WorkerPrice").text);
        Assert.Equal("WorkPlace", Get<UI2DSprite>("WorkerNow").sprite2D.name);
        Assert.Equal("Worker1", Get<UI2DSprite>("WorkerNext").sprite2D.name);
        Assert.Equal("0%", Get<UILabel>("EfficiencyNow").text);
        Assert.Equal("25%", Get<UILabel>("EfficiencyNext").text);
        Run(0.05f);
        // The star row for the next level fills in a frame later and holds one star.
        Assert.Single(Children("StarsNext"));
    }

    [Fact]
    public void UpgradingAStationPaysOpensTheNextSlotAndRaisesTheCaps()
    {
        Map();
        Tap("Station1");
        Tap("BtnUpgradeStation");
        // With no currency, confirming changes nothing: the level stays 2 and the window stays
        // open.
        Tap("BtnConfirmStationUpgrade");
        GasStation highway = NetworkOfGasStation.Instance.gasStations[1];
        Assert.Equal(2, highway.level);
        Assert.True(Shown("StationUpgrade"));

        RewardedVideoController.Instance.AddCurrency(600, -1);
        // With 600 granted, the 500 upgrade leaves 100. Level 3 frees the second slot and raises
        // the caps of both open slots to 3, while the third slot stays disabled with cap 0.
        Tap("BtnConfirmStationUpgrade");
        Assert.Equal(100, RewardedVideoController.Instance.currency);
        Assert.Equal(3, highway.level);
        Assert.Equal(new[] { TypeOfWorkPlace.Free, TypeOfWorkPlace.Free, TypeOfWorkPlace.Disable }, highway.workplaces.Select(w => w.slotType));
        Assert.Equal(new[] { 3, 3, 0 }, highway.workplaces.Select(w => w.maxLevel));
        Assert.Equal(3, Children("StationStars").Count(s => s.GetComponent<MapWorkplaceStar>().isEnable));
        Assert.Equal("Free", Slot(1).workPlaceSpriteUI.sprite2D.name);
        Assert.False(Shown("StationUpgrade"));
    }

    [Fact]
    public void HiringThenUpgradingAWorkerPaysEachPriceAndPlaysTheNewStar()
    {
        Map();
        RewardedVideoController.Instance.AddCurrency(1000, -1);
        Tap("Station1");
        Tap("Workplace0");
        // The hire costs 200 (1000 to 800), fills the slot at level 1 and names the worker from
        // the staff list.
        Tap("BtnConfirmWorker");
        WorkPlace slot = NetworkOfGasStation.Instance.gasStations[1].workplaces[0];
        Assert.Equal(TypeOfWorkPlace.Busy, slot.slotType);
        Assert.Equal(1, slot.level);
        Assert.Contains(slot.workerName, ListOfStaff.Instance.workerNames);
        Assert.Equal(800, RewardedVideoController.Instance.currency);
        Assert.False(Shown("WorkerUpgrade"));

        Tap("Workplace0");
        // The upgrade to level 2 costs 400 (800 to 400) and doubles efficiency to 50. The second
        // lit star plays its scale tween.
        Tap("BtnConfirmWorker");
        Assert.Equal(2, slot.level);
        Assert.Equal(50, slot.efficiency);
        Assert.Equal(400, RewardedVideoController.Instance.currency);
        List<GameObject> stars = Children("Stars").Where(s => s.activeSelf).ToList();
        Assert.Equal(2, stars.Count(s => s.GetComponent<MapWorkplaceStar>().isEnable));
        Assert.True(stars[1].GetComponent<MapWorkplaceStar>().enableStar.GetComponent<TweenScale>().enabled);
    }

    [Fact]
    public void TheMapTutorialMovesOnWhenASlotIsSelectedOnlyOnTheFirstRun()
    {
        // firstRun leaves the tutorial prefs unset, so the map tutorial starts and advances when a
        // slot is chosen.
        Map(firstRun: true);
        Assert.Equal("Tap a station", Get<UILabel>("MapTutorialText").text);
        Tap("Station0");
        Tap("Workplace1");
        Assert.Equal("Tap a slot to hire", Get<UILabel>("MapTutorialText").text);

        // A rebuild with the saved progress hides the tutorial window, and choosing a slot no
        // longer advances the text.
        Map(clear: false);
        Assert.False(Shown("MapTutorialWindow"));
        Tap("Station0");
        Tap("Workplace1");
        Assert.Equal(0, TutorialsController.Instance.currentTextNum);
    }

    [Fact]
    public void NetworkLevelsAndSlotsComeFromItsLargestStations()
    {
        Map();
        List<GasStation> stations = NetworkOfGasStation.Instance.gasStations;
        stations[0].maxLevel = 6;
        stations[2].workplaces.Add(new WorkPlace());
        // Each network maximum is taken over all stations, so raising one station's level to 6, or
        // giving another a fourth workplace, raises it.
        Assert.Equal(6, NetworkOfGasStation.Instance.GasStationMaxLevel());
        Assert.Equal(4, NetworkOfGasStation.Instance.MaxWorkplaces());
        // ListOfStaff.WorkerPrice returns 600 for arguments 2 and 2.
        Assert.Equal(600, ListOfStaff.Instance.WorkerPrice(2, 2));
    }

    [Fact]
    public void GridHelpersSizeShowLightAndDestroyTheirElements()
    {
        Map();
        Tap("Station0");
        GameObject parent = Find("StationStars");
        GameObject prefab = MapGasStationUpgradeInfo.Instance.prefabStarDisable;
        // Three elements sized by width come out 90 wide. With spacing 15, the second sits at x =
        // 90 + 15 = 105.
        List<GameObject> row = CustomTools.SetGrid(parent, prefab, 3, TypeOfResizeWidget.BaseOnWidth, 15);
        Assert.Equal(new[] { 90, 90, 90 }, row.Select(e => e.GetComponent<UIWidget>().width));
        Assert.Equal(105, row[1].transform.localPosition.x);
        // Sizing by height with one element and spacing 5 gives a width of 60.
        Assert.Equal(60, CustomTools.SetGrid(parent, prefab, 1, TypeOfResizeWidget.BaseOnHeight, 5)[0].GetComponent<UIWidget>().width);

        CustomTools.ToggleGridElements(row, 2);
        CustomTools.SetStarsSprite(row, 1);
        // ToggleGridElements activates the first 2 elements, and SetStarsSprite lights only the
        // first.
        Assert.Equal(new[] { true, true, false }, row.Select(e => e.activeSelf));
        Assert.Equal(new[] { true, false, false }, row.Select(e => e.GetComponent<MapWorkplaceStar>().isEnable));
        // DestroyGridElements empties the list at once. The objects are gone after a frame, and
        // the 5 remaining children match the four station stars plus the single element from the
        // height-based call.
        CustomTools.DestroyGridElements(row);
        Engine.Frame(0.05f);
        Assert.Empty(row);
        Assert.Equal(5, parent.transform.childCount);
    }
}
