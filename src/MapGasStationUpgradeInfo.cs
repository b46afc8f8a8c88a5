/*
 * Drives the map's gas station info panel: the main window, the station-upgrade preview and the
 * worker hire/upgrade window. SelectCurrentGasStation stores the map station and copies its data
 * into fields. On the first call it builds the star and workplace grids, sized by network-wide
 * maxima from NetworkOfGasStation, and on every call it refills them from the station's workplace
 * list. SelectWorkplace, called by a clicked map slot, fills the worker window from ListOfStaff.
 * Confirmed transactions and brand creation re-run the station fill and close both sub-windows, so
 * a station must have been selected before either event fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapGasStationUpgradeInfo : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake wins; MapGasStationWorkPlace and the
    /// selection manager reach the panel only through this reference.
    /// </summary>
    public static MapGasStationUpgradeInfo Instance;

    /// <summary>
    /// Grid sizes come from network-wide maxima rather than the selected station, so the grids are
    /// built once and only toggled and refilled afterwards.
    /// </summary>
    bool isInitialized;

    [Header("[Main Window]")]
    public GameObject gasStationMainInfo;

    public GameObject gasStationUpgradeInfo;
    public GameObject workplaceUpgradeInfo;
    public GameObject upgradeButton;

    public GameObject makeBrandButton;
    public GameObject gsStarsParent;
    public UILabel gasStationNameLabel;

    public UI2DSprite gasStationSprite;

    public GameObject upgradeWarningWindow;

    [Header("[Work Place]")]
    public MapGasStationWorkPlace selectedWorkplace;

    public GameObject workplaceParent;
    public GameObject workplacePrefab;
    /// <summary>
    /// Network-wide workplace count and size of all three workplace grids; each grid index i pairs
    /// with gasStationWorkplaces[i].
    /// </summary>
    int maxNumberOfWorkplaces;
    int numberOfWorkplaces;

    [Header("[Work Places Sprites]")]
    public Sprite WorkPlace;

    public Sprite Locked;
    public Sprite Free;
    public Sprite Busy;

    [Header("[Upgrade]---V")]
    public Sprite starEnable;

    public GameObject prefabStarDisable;

    public GameObject prefabStationStarDisable;

    [Header("--->[Gas Station]")]
    public UILabel upgradePriceLabel;

    public GameObject gsCurrentLevelParent;
    public GameObject gsNextLevelParent;
    public GameObject gsUpgradeWorkplacePrefab;
    /// <summary>
    /// Network-wide maximum station level, compared with gsLevel to swap the upgrade button for the
    /// brand button, and read by map slots through GetMaxLevelCurrentGasStation.
    /// </summary>
    int gsMaxLevel;

    [Header("--->[WorkPlace]")]
    public GameObject workerUpgradeTitle;

    public GameObject workerHireTitle;
    public UILabel workerUpgradePriceLabel;
    public UI2DSprite workerCurrentLevel;
    public UI2DSprite workerNextLevel;
    public UILabel efficiencyCurrentLevel;
    public UILabel efficiencyNextLevel;
    public UILabel workerCurrentLevelLVLabel;
    public GameObject workerStarsParentCurrentLevel;
    public GameObject workerStarsParentNextLevel;

    //gas station on map
    MapGasStation gasStationOnMap;

    bool isLocked;
    string gsName;
    int gsIndex;
    int gsLevel;

    ListOfStaff listOfStaff;

    //private var WorkPlaces on UpgradeInfo
    List<GameObject> workplacesObjects = new List<GameObject>();
    List<GameObject> gsStars = new List<GameObject>();
    List<GameObject> gsWorkplacesCurrentLevel = new List<GameObject>();
    List<GameObject> gsWorkplacesNextLevel = new List<GameObject>();
    /// <summary>
    /// The worker star lists are destroyed and rebuilt on every workplace selection, because their
    /// length follows the selected worker's level.
    /// </summary>
    private List<GameObject> workerStarsCurrentLevel = new List<GameObject>();
    private List<GameObject> workerStarsNextLevel = new List<GameObject>();

    /// <summary>
    /// The selected station's own list, not a copy, so refreshes after a transaction see the
    /// updated slots.
    /// </summary>
    List<WorkPlace> gasStationWorkplaces = new List<WorkPlace>();

    private void OnEnable()
    {
        // Both events re-run the full station fill; the matching removal in OnDisable keeps an
        // inactive panel from handling them.
        MapGasStationTransactions.OnConfirmTransaction += UpdateGasStationInfo;
        MakeBrand.OnCreateBrand += UpdateGasStationInfo;
    }

    private void OnDisable()
    {
        MapGasStationTransactions.OnConfirmTransaction -= UpdateGasStationInfo;
        MakeBrand.OnCreateBrand -= UpdateGasStationInfo;
    }

    private void Awake()
    {
        Instance = this;
        isInitialized = false;
    }

    void Start()
    {
        // Cached in Start so that ListOfStaff has set its Instance in its own Awake;
        // SelectWorkplace uses this field.
        listOfStaff = ListOfStaff.Instance;
    }

    void InitializationUpgradeInfo()
    {
        if(!isInitialized)
        {
            CreateGasStationStars();
            CreateWorkplaces();
            isInitialized = true;
        }
    }

    void CreateGasStationStars()
    {
        // Also the value returned by GetMaxLevelCurrentGasStation, so that value is 0 until the
        // first station is filled.
        gsMaxLevel = NetworkOfGasStation.Instance.GasStationMaxLevel();

        gsStars = CustomTools.SetGrid(gsStarsParent, prefabStationStarDisable, gsMaxLevel, TypeOfResizeWidget.BaseOnWidth, 5);
    }

    void CreateWorkplaces()
    {
        maxNumberOfWorkplaces = NetworkOfGasStation.Instance.MaxWorkplaces();
        // Three grids of equal size: the map slots, the current-level preview and the next-level
        // preview, all filled by index from the same workplace list.
        workplacesObjects = CustomTools.SetGrid(workplaceParent, workplacePrefab, maxNumberOfWorkplaces, TypeOfResizeWidget.BaseOnWidth, 10);
        gsWorkplacesCurrentLevel = CustomTools.SetGrid(gsCurrentLevelParent, gsUpgradeWorkplacePrefab, maxNumberOfWorkplaces, TypeOfResizeWidget.BaseOnWidth, 20);
        gsWorkplacesNextLevel = CustomTools.SetGrid(gsNextLevelParent, gsUpgradeWorkplacePrefab, maxNumberOfWorkplaces, TypeOfResizeWidget.BaseOnWidth, 20);
    }

    public void SelectCurrentGasStation(MapGasStation selectedGasStationOnMap)
    {
        gasStationOnMap = selectedGasStationOnMap;
        GasStationInfoInitialization(gasStationOnMap.gasStation);
    }

    public int GetMaxLevelCurrentGasStation()
    {
        return gsMaxLevel;
    }

    public void OpenUpgradeStationWarningDialog()
    {
        upgradeWarningWindow.SetActive(true);
    }

    public void CloseUpgradeStationWarningDialog()
    {
        upgradeWarningWindow.SetActive(false);
    }

    //selected work place        
    public void SelectWorkplace(MapGasStationWorkPlace _selectedWorkplace)
    {
        // Advances the tutorial before filling the window, so a tutorial step can react to a slot
        // being opened.
        TutorialsController.Instance.TutorialNextFrame();

        selectedWorkplace = _selectedWorkplace;

        // Level 0 means the slot has no worker yet, so the hire title replaces the upgrade title.
        if (selectedWorkplace.workplace.level > 0)
        {
            workerUpgradeTitle.SetActive(true);
            workerHireTitle.SetActive(false);
        }
        else
        {
            workerUpgradeTitle.SetActive(false);
            workerHireTitle.SetActive(true);
        }

        // The price shown is always for the next level at this station's index; a level 2 worker
        // shows the level 3 price.
        workerUpgradePriceLabel.text = listOfStaff.WorkerPrice(selectedWorkplace.workplace.level + 1, gasStationOnMap.gasStation.index).ToString();

        listOfStaff.NextLevelSprite(selectedWorkplace.workplace.level, workerCurrentLevel, workerNextLevel, WorkPlace);

        // Level 0 shows a fixed 0% instead of asking ListOfStaff for the efficiency of level 0.
        if (selectedWorkplace.workplace.level == 0)
            efficiencyCurrentLevel.text = "0%";
        else
            efficiencyCurrentLevel.text = listOfStaff.Efficiency(selectedWorkplace.workplace.level).ToString("0") + "%";

        efficiencyNextLevel.text = listOfStaff.Efficiency(selectedWorkplace.workplace.level + 1).ToString("0") + "%"; 

        SetWorkerStarsOnCurrentLVL();
        SetWorkerStarsOnNextLVL();

        OpenWorkplaceUpgradeInfo();
    }     

    //Update Gas Station Info
    void UpdateGasStationInfo()
    {
        // After refilling from the stored station, both sub-windows close, leaving only the main
        // info window open.
        GasStationInfoInitialization(gasStationOnMap.gasStation);
        CloseGasStationUpgradeWindow();
        CloseWorkplaceUpgradeInfo();
    }

    void GasStationInfoInitialization(GasStation selectedGasStationData)
    {
        if (selectedGasStationData != null)
        {
            gsName = selectedGasStationData.name;
            gsLevel = selectedGasStationData.level;
            numberOfWorkplaces = selectedGasStationData.maxLevel;
            gasStationWorkplaces = selectedGasStationData.workplaces;

            gasStationNameLabel.text = selectedGasStationData.name;

            upgradePriceLabel.text = selectedGasStationData.priceUpgrade.ToString();

            // Must run before the Set calls below, which iterate the grids this call creates on
            // first use.
            InitializationUpgradeInfo();
            SetWorkplaces();
            SetGasStationStars();
            SetGasStationUpgradeInfo();

            // With gsMaxLevel 5, a level 5 station shows only the brand button and a level 4
            // station only the upgrade button.
            if (gsLevel == gsMaxLevel)
            {
                upgradeButton.SetActive(false);
                makeBrandButton.SetActive(true);
            }
            else
            {
                upgradeButton.SetActive(true);
                makeBrandButton.SetActive(false);
            }
        }
    }

    void SetGasStationStars()
    {
        // Shows gsMaxLevel stars, then passes gsLevel to SetStarsSprite; with max 5 and level 3,
        // five stars are visible and 3 is passed.
        CustomTools.ToggleGridElements(gsStars, gsMaxLevel);
        CustomTools.SetStarsSprite(gsStars, gsLevel);
    }

    void SetWorkplaces()
    {
        // Every grid slot is enabled, since the count equals the grid size.
        CustomTools.ToggleGridElements(workplacesObjects, maxNumberOfWorkplaces);

        // Indexes gasStationWorkplaces with the grid index, so every station needs at least
        // maxNumberOfWorkplaces slot entries. A shorter list throws here.
        for (int i = 0; i < workplacesObjects.Count; i++)
        {
            MapGasStationWorkPlace mWP = workplacesObjects[i].GetComponent<MapGasStationWorkPlace>();

            // Disable, Free and Busy each map to their own sprite; a slot with any other type
            // keeps what it last showed.
            if (gasStationWorkplaces[i].slotType == TypeOfWorkPlace.Disable)
                mWP.SetWorkerPlace(gasStationWorkplaces[i], Locked);
            else if (gasStationWorkplaces[i].slotType == TypeOfWorkPlace.Free)
                mWP.SetWorkerPlace(gasStationWorkplaces[i], Free);
            else if (gasStationWorkplaces[i].slotType == TypeOfWorkPlace.Busy)
                mWP.SetWorkerPlace(gasStationWorkplaces[i], Busy);
        }
    }

    void SetGasStationUpgradeInfo()
    {
        SetGasStationUpgradeInfoCurrentLVL();
        SetGasStationUpgradeInfoNextLVL();
    }

    void SetGasStationUpgradeInfoCurrentLVL()
    {
        // Free and Busy both use the plain WorkPlace sprite here; only Disabled slots show Locked.
        for (int i = 0; i < gsWorkplacesCurrentLevel.Count; i++)
        {
            MapGasStationWorkplaceUpgradeInfo mWP = gsWorkplacesCurrentLevel[i].GetComponent<MapGasStationWorkplaceUpgradeInfo>();

            if (gasStationWorkplaces[i].slotType == TypeOfWorkPlace.Disable)
                mWP.CurrentLevelUpgradeInfo(gasStationWorkplaces[i], Locked);
            else if (gasStationWorkplaces[i].slotType == TypeOfWorkPlace.Free)
                mWP.CurrentLevelUpgradeInfo(gasStationWorkplaces[i], WorkPlace);
            else if (gasStationWorkplaces[i].slotType == TypeOfWorkPlace.Busy)
                mWP.CurrentLevelUpgradeInfo(gasStationWorkplaces[i], WorkPlace);
        }
    }

    void SetGasStationUpgradeInfoNextLVL()
    {
        for (int i = 0; i < gsWorkplacesNextLevel.Count; i++)
        {
            MapGasStationWorkplaceUpgradeInfo mWP = gsWorkplacesNextLevel[i].GetComponent<MapGasStationWorkplaceUpgradeInfo>();

            // This index is tested before the slot type, so with gsLevel 3 the slot at index 2
            // always gets the WorkPlace sprite, even if Disabled. With gsLevel 0 no index matches.
            if (i == gsLevel - 1)
                mWP.NextLevelUpgradeInfo(gasStationWorkplaces[i], WorkPlace);
            else if (gasStationWorkplaces[i].slotType == TypeOfWorkPlace.Disable)
                mWP.NextLevelUpgradeInfo(gasStationWorkplaces[i], Locked);
            else if (gasStationWorkplaces[i].slotType == TypeOfWorkPlace.Free)
                mWP.NextLevelUpgradeInfo(gasStationWorkplaces[i], WorkPlace);
            else if (gasStationWorkplaces[i].slotType == TypeOfWorkPlace.Busy)
                mWP.NextLevelUpgradeInfo(gasStationWorkplaces[i], WorkPlace);
        }
    }

    //Set Stars
    void SetWorkerStarsOnCurrentLVL()
    {
        //delete all grid elements
        CustomTools.DestroyGridElements(workerStarsCurrentLevel);

        //create a new one
        workerStarsCurrentLevel = CustomTools.SetGrid(workerStarsParentCurrentLevel, prefabStarDisable, selectedWorkplace.workplace.level, TypeOfResizeWidget.BaseOnHeight, 5);

        CustomTools.ChangeGridElementSprite(workerStarsCurrentLevel, starEnable, selectedWorkplace.workplace.level);

        if (selectedWorkplace.workplace.level == 0)
            workerCurrentLevelLVLabel.gameObject.SetActive(false);
        else
            workerCurrentLevelLVLabel.gameObject.SetActive(true);
    }

    void SetWorkerStarsOnNextLVL()
    {
        //delete all grid elements
        CustomTools.DestroyGridElements(workerStarsNextLevel);

        //create a new one
        workerStarsNextLevel = CustomTools.SetGrid(workerStarsParentNextLevel, prefabStarDisable, selectedWorkplace.workplace.level + 1, TypeOfResizeWidget.BaseOnHeight, 5);

        CustomTools.ChangeGridElementSprite(workerStarsNextLevel, starEnable, selectedWorkplace.workplace.level + 1);
    }
         

    //-------------Gas Station Info-----------
    public void OpenGasStationInfo(Sprite stationSprite)
    {
        // Only the sprite is set here; the name and other texts come from the earlier station
        // fill.
        gasStationSprite.sprite2D = stationSprite;
        gasStationMainInfo.SetActive(true);
    }

    public void CloseGasStationInfo()
    {
        gasStationMainInfo.SetActive(false);
    }

    public void OpenGasStationUpgradeWindow()
    {
        // Opens only the upgrade preview; its contents were filled when the station was selected
        // or refreshed.
        gasStationUpgradeInfo.SetActive(true);
    }

    public void CloseGasStationUpgradeWindow()
    {       
        gasStationUpgradeInfo.SetActive(false);
    }

    //-------------Workplace Info-----------

    public void OpenWorkplaceUpgradeInfo()
    {
        // Also opened by SelectWorkplace after the worker window has been filled.
        workplaceUpgradeInfo.SetActive(true);
    }

    public void CloseWorkplaceUpgradeInfo()
    {
        workplaceUpgradeInfo.SetActive(false);
    }
}
