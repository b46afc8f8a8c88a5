using System.Collections.Generic;
using UnityEngine;
using static Scene;

/// <summary>
/// Builds the map scene in code, with the fields a Unity scene would hold.
/// </summary>
public static class MapScene
{
    /// <summary>
    /// Disabled slots pass level 0, max level 0, efficiency 0 and no worker name.
    /// </summary>
    static WorkPlace Slot(TypeOfWorkPlace type, int level, int maxLevel, float efficiency, string workerName)
    {
        return new WorkPlace { slotType = type, level = level, maxLevel = maxLevel, efficiency = efficiency, workerName = workerName };
    }

    public static List<GasStation> Stations()
    {
        // Every station has three slots, so MaxWorkplaces gives 3 and GasStationMaxLevel gives 4.
        // A slot's efficiency matches staffLevels: level 1 gives 25 and level 3 gives 75.
        return new List<GasStation>
        {
            new GasStation { name = "Central", index = 0, level = 3, maxLevel = 4, priceUpgrade = 300, workplaces = new List<WorkPlace>
                { Slot(TypeOfWorkPlace.Busy, 3, 3, 75, "Alex"), Slot(TypeOfWorkPlace.Busy, 1, 3, 25, "Kim"), Slot(TypeOfWorkPlace.Disable, 0, 0, 0, null) } },
            new GasStation { name = "Highway", index = 1, level = 2, maxLevel = 4, priceUpgrade = 500, workplaces = new List<WorkPlace>
                { Slot(TypeOfWorkPlace.Free, 0, 2, 0, null), Slot(TypeOfWorkPlace.Disable, 0, 0, 0, null), Slot(TypeOfWorkPlace.Disable, 0, 0, 0, null) } },
            new GasStation { name = "Harbour", index = 2, level = 1, maxLevel = 4, priceUpgrade = 800, isLocked = true, workplaces = new List<WorkPlace>
                { Slot(TypeOfWorkPlace.Disable, 0, 0, 0, null), Slot(TypeOfWorkPlace.Disable, 0, 0, 0, null), Slot(TypeOfWorkPlace.Disable, 0, 0, 0, null) } },
        };
    }

    /// <summary>
    /// A star is a sprite with a hidden "Lit" child whose alpha and scale tweens start disabled.
    /// MapWorkplaceStar gets that child as enableStar.
    /// </summary>
    static GameObject Star(GameObject prefabs, string name)
    {
        GameObject star = Add<UI2DSprite>(prefabs, name).gameObject;
        GameObject lit = Hidden(star, "Lit");
        Disabled<TweenAlpha>(lit);
        Disabled<TweenScale>(lit);
        star.AddComponent<MapWorkplaceStar>().enableStar = lit;
        return star;
    }

    public static void Build()
    {
        GameObject root = new GameObject("Map");
        root.SetActive(false);
        GameObject prefabs = Hidden(root, "Prefabs");

        // The currency label lives on the RewardedVideoController object.
        RewardedVideoController currency = Child(root, "Currency").AddComponent<RewardedVideoController>();
        currency.currencyLabel = Label(currency.gameObject, "CurrencyLabel");
        Child(root, "Records").AddComponent<BestScore>();

        ListOfStaff staff = Child(root, "Staff").AddComponent<ListOfStaff>();
        staff.staffLevels = new ListOfStaff.StaffLevel[4];
        for (int i = 0; i < 4; i++)
            staff.staffLevels[i] = new ListOfStaff.StaffLevel { sprite = Art("Worker" + (i + 1)), price = 100 << i, efficiency = 25 * (i + 1) };
        staff.workerNames = new[] { "Sam", "Lee", "Max", "Ivy", "Tom", "Eva" };

        // The station panel.
        MapGasStationUpgradeInfo panel = Child(root, "Panel").AddComponent<MapGasStationUpgradeInfo>();
        MapGasStationTransactions transactions = Child(root, "Transactions").AddComponent<MapGasStationTransactions>();
        GameObject info = panel.gasStationMainInfo = Window(root, "StationInfo");
        panel.gasStationNameLabel = Label(info, "StationName");
        panel.gasStationSprite = Add<UI2DSprite>(info, "StationPicture");
        panel.gsStarsParent = Widget(info, "StationStars", 300, 60).gameObject;
        panel.workplaceParent = Widget(info, "Workplaces", 620, 200).gameObject;
        panel.upgradeButton = Button(info, "BtnUpgradeStation", panel, "OpenGasStationUpgradeWindow").gameObject;
        // With no target this button only opens a window. That window is set further down, once
        // the brand window exists.
        panel.makeBrandButton = Button(info, "BtnMakeBrand", null, null).gameObject;
        GameObject location = Hidden(root, "Location");
        location.AddComponent<LocationScript>();
        // Entering a station only shows the hidden Location object.
        Button(info, "BtnEnterStation", null, null).opens = location;
        panel.upgradeWarningWindow = Window(root, "UpgradeWarning");
        Label(panel.upgradeWarningWindow, "WarningText", "Upgrade the station to open this slot");
        Button(panel.upgradeWarningWindow, "BtnCloseWarning", panel, "CloseUpgradeStationWarningDialog");

        GameObject upgrade = panel.gasStationUpgradeInfo = Window(root, "StationUpgrade");
        panel.upgradePriceLabel = Label(upgrade, "UpgradePrice");
        panel.gsCurrentLevelParent = Widget(upgrade, "CurrentLevel", 300, 80).gameObject;
        panel.gsNextLevelParent = Widget(upgrade, "NextLevel", 300, 80).gameObject;
        Button(upgrade, "BtnConfirmStationUpgrade", transactions, "ConfirmGasStationUpgrade");
        Button(upgrade, "BtnCloseStationUpgrade", panel, "CloseGasStationUpgradeWindow");

        GameObject worker = panel.workplaceUpgradeInfo = Window(root, "WorkerUpgrade");
        panel.workerUpgradeTitle = Label(worker, "UpgradeTitle", "Upgrade worker").gameObject;
        panel.workerHireTitle = Label(worker, "HireTitle", "Hire worker").gameObject;
        panel.workerUpgradePriceLabel = Label(worker, "WorkerPrice");
        panel.workerCurrentLevel = Add<UI2DSprite>(worker, "WorkerNow");
        panel.workerNextLevel = Add<UI2DSprite>(worker, "WorkerNext");
        panel.efficiencyCurrentLevel = Label(worker, "EfficiencyNow");
        panel.efficiencyNextLevel = Label(worker, "EfficiencyNext");
        panel.workerCurrentLevelLVLabel = Label(worker, "LvNow", "LV");
        panel.workerStarsParentCurrentLevel = Widget(worker, "StarsNow", 200, 30).gameObject;
        panel.workerStarsParentNextLevel = Widget(worker, "StarsNext", 200, 30).gameObject;
        Button(worker, "BtnConfirmWorker", transactions, "ConfirmWorkplaceUpgrade");
        Button(worker, "BtnCloseWorker", panel, "CloseWorkplaceUpgradeInfo");

        panel.WorkPlace = Art("WorkPlace");
        panel.Locked = Art("Locked");
        panel.Free = Art("Free");
        panel.Busy = Art("Busy");
        panel.starEnable = Art("StarEnable");
        // Workplace and station stars use separate templates. Workplace slots and the preview
        // share prefabStarDisable.
        panel.prefabStarDisable = Star(prefabs, "Star");
        panel.prefabStationStarDisable = Star(prefabs, "StationStar");

        MapGasStationWorkPlace slot = Add<MapGasStationWorkPlace>(prefabs, "Workplace");
        slot.gameObject.AddComponent<UIWidget>();
        // A click anywhere on the slot sends OpenUpgradeWorkplaceDialogWindow to it.
        Bind(slot.gameObject, slot, "OpenUpgradeWorkplaceDialogWindow");
        slot.workPlaceSpriteUI = Add<UI2DSprite>(slot.gameObject, "SlotSprite");
        slot.workerSpriteUI = Add<UI2DSprite>(slot.gameObject, "WorkerSprite");
        slot.brandSpriteUI = Add<UI2DSprite>(slot.gameObject, "BrandBadge");
        slot.workerNameLabel = Label(slot.gameObject, "WorkerName");
        slot.lvlLabel = Label(slot.gameObject, "Lv");
        slot.parentStars = Widget(slot.gameObject, "Stars", 150, 30).gameObject;
        slot.prefabStar = panel.prefabStarDisable;
        panel.workplacePrefab = slot.gameObject;

        MapGasStationWorkplaceUpgradeInfo preview = Add<MapGasStationWorkplaceUpgradeInfo>(prefabs, "PreviewSlot");
        preview.gameObject.AddComponent<UIWidget>();
        preview.useWorkerSprite = true;
        preview.workplaceSpriteUI = Add<UI2DSprite>(preview.gameObject, "PreviewSprite");
        preview.workerSpriteUI = Add<UI2DSprite>(preview.gameObject, "PreviewWorker");
        preview.lvlLabel = Label(preview.gameObject, "PreviewLv", "LV").gameObject;
        preview.parentStars = Widget(preview.gameObject, "PreviewStars", 80, 20).gameObject;
        preview.prefabStar = panel.prefabStarDisable;
        panel.gsUpgradeWorkplacePrefab = preview.gameObject;

        // The stations, each with its cash box.
        MapGasStationsManagerSelection selection = Child(root, "Selection").AddComponent<MapGasStationsManagerSelection>();
        // -1 is the value SelectCurrentGasStation takes for no selection.
        selection.indexOfCurrentGasStation = -1;
        NetworkOfGasStation network = Child(root, "Network").AddComponent<NetworkOfGasStation>();
        network.selectionManager = selection;
        network.gasStations = Stations();
        for (int i = 0; i < network.gasStations.Count; i++)
        {
            // Stations sit 100 apart on x: 0, 100 and 200.
            MapGasStation station = Add<MapGasStation>(root, "Station" + i, 100 * i);
            station.selectionHighlight = Hidden(station.gameObject, "Highlight" + i);
            station.gasStationSprite = Art("Station" + i);
            MapMoneyBox box = station.moneyBox = Add<MapMoneyBox>(station.gameObject, "MoneyBox" + i);
            // The box is tuned with avgFuelPrice 2 and maxMoney 500.
            box.avgFuelPrice = 2;
            box.maxMoney = 500;
            box.moneyBox = Button(box.gameObject, "CashBox" + i, box, "CollectMoney").gameObject;
            box.moneyLabel = Label(box.moneyBox, "Cash" + i);
            // The "Full" marker starts hidden.
            box.moneyMaxIndicator = Hidden(box.moneyBox, "Full" + i);
            box.coinAnimations = Child(box.moneyBox, "Coins" + i);
            // Stations are added in the order of network.gasStations, so index i names the same
            // station in both lists.
            selection.gasStationsOnMap.Add(station);
        }

        // The brand window.
        MakeBrand brand = Child(root, "Brand").AddComponent<MakeBrand>();
        // This reaches the ClickBinding that Button put on makeBrandButton and gives it the window
        // to open.
        GameObject brandWindow = panel.makeBrandButton.GetComponent<ClickBinding>().opens = Window(root, "BrandWindow");
        // The three colors, icons and badges line up by index with the three buttons made below.
        brand.brandColors = new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(1, 0.8f, 0) };
        brand.brandIcons = new[] { Art("IconDrop"), Art("IconStar"), Art("IconWing") };
        brand.brandIconsForAvatars = new[] { Art("BadgeDrop"), Art("BadgeStar"), Art("BadgeWing") };
        brand.brandColorButtons = new BrandColor[3];
        brand.brandIconButtons = new BrandIcon[3];
        for (int i = 0; i < 3; i++)
        {
            BrandColor color = brand.brandColorButtons[i] = Add<BrandColor>(brandWindow, "BrandColor" + i);
            color.indexOfBrandColor = i;
            color.backlight = Hidden(color.gameObject, "ColorBacklight" + i);
            Bind(color.gameObject, color, "SelectThisBrandColor");
            BrandIcon icon = brand.brandIconButtons[i] = Add<BrandIcon>(brandWindow, "BrandIcon" + i);
            icon.indexOfBrandIcon = i;
            icon.backlight = Hidden(icon.gameObject, "IconBacklight" + i);
            Bind(icon.gameObject, icon, "SelectThisBrandColor");
        }
        brand.nameInput = Add<UIInput>(brandWindow, "BrandName");
        Button(brandWindow, "BtnCreateBrand", brand, "CreateBrand");

        // The casino.
        MapCasino casino = Child(root, "Casino").AddComponent<MapCasino>();
        Button(root, "BtnCasino", casino, "OpenCasinoInfo");
        casino.casinoInfo = Window(root, "CasinoInfo");
        Button(casino.casinoInfo, "BtnSpin", casino, "PlayWheelOfFortune");
        Button(casino.casinoInfo, "BtnCloseCasino", casino, "CloseCasinoInfo");
        casino.resultInfo = Window(root, "CasinoResult");
        casino.resultRewardLabel = Label(casino.resultInfo, "Reward");
        Button(casino.resultInfo, "BtnCloseResult", casino, "CloseResultInfo");
        casino.WheelTimeBasedItem = Add<WheelTimeBasedItem>(casino.gameObject, "WheelItem");
        casino.customTBI = Add<CustomTimeBasedItem>(casino.gameObject, "CustomItem");
        casino.free = Add<TimeBasedItem>(casino.gameObject, "FreeItem");
        casino.video = Add<TimeBasedItem>(casino.gameObject, "VideoItem");
        foreach (TimeBasedItem item in new[] { casino.WheelTimeBasedItem, casino.customTBI, casino.free, casino.video })
        {
            // The keys come from the distinct object names WheelItem, CustomItem, FreeItem and
            // VideoItem, so no two items share a key.
            item.key = item.name;
            // 86400 seconds is 24 * 60 * 60, one day.
            item.cooldownSeconds = 86400;
        }
        casino.availableCasino = Hidden(root, "CasinoHighlight");
        casino.availableChip = Hidden(root, "CasinoChip");
        casino.availableAnimationSprite = Disabled<UI2DSpriteAnimation>(casino.availableCasino);
        casino.availableAnimationTweens = new UITweener[] { Disabled<TweenScale>(casino.availableChip) };
        casino.WheelContainer = Hidden(root, "Wheel");
        casino.WheelRotate = Child(casino.WheelContainer, "WheelDisc").AddComponent<RotateAround>();
        casino.RotationScatter = 100;
        // Rewards range from 100 to 500.
        casino.minReward = 100;
        casino.maxReward = 500;

        // The map tutorial.
        TutorialsController tutorial = Child(root, "MapTutorial").AddComponent<TutorialsController>();
        tutorial.tutorialContainer = Window(root, "MapTutorialWindow");
        tutorial.label = Label(tutorial.tutorialContainer, "MapTutorialText");
        tutorial.texts = new[] { "Tap a station", "Tap a slot to hire", "Collect the cash boxes" };

        root.SetActive(true);
    }
}
