/*
 * One clickable workplace slot in the map panel's grid. It shows the slot sprite, the worker
 * avatar, name and level stars for busy slots, and a brand icon only for a branded worker at
 * maximum level. Clicking routes either to the panel's worker window or to its upgrade warning.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapGasStationWorkPlace : MonoBehaviour
{
    /// <summary>
    /// The star grid is sized once by the staff maximum level and reused by every later
    /// SetWorkerPlace call.
    /// </summary>
    bool isInitialized;

    [Header("[WorkPlace Data]")]
    public WorkPlace workplace;

    [Header("[WorkPlace UI]")]
    public UI2DSprite workPlaceSpriteUI;

    public UI2DSprite workerSpriteUI;
    public UI2DSprite brandSpriteUI;
    public UILabel workerNameLabel;

    [Header("[S.T.A.R.S]")]
    public GameObject parentStars;

    public GameObject prefabStar;
    public UILabel lvlLabel;
    List<GameObject> listOfStars = new List<GameObject>();


    private void OnEnable()
    {
        // Refits the collider to the widget each time the slot becomes active, after the grid has
        // set its size.
        var widget = GetComponent<UIWidget>();
        widget.ResizeCollider();
    }

    void InitializationWorkplace()
    {
        if (!isInitialized)
        {
            int stars = ListOfStaff.Instance.WorkplaceMaxLevel();
            listOfStars = CustomTools.SetGrid(parentStars, prefabStar, stars, TypeOfResizeWidget.BaseOnWidth, 5);
            isInitialized = true;
        }

        // Hides all stars on every call; only the Busy branch shows maxLevel of them again.
        CustomTools.ToggleGridElements(listOfStars, 0);
    }

    //WorkerPlace init
    public void SetWorkerPlace(WorkPlace _workPlace, Sprite workplaceSprite)
    {
        InitializationWorkplace();

        workplace = _workPlace;

        workPlaceSpriteUI.sprite2D = workplaceSprite;

        // Cleared first, so a reused slot never keeps the previous station's avatar or brand icon.
        brandSpriteUI.sprite2D = null;
        workerSpriteUI.sprite2D = null;

        if (workplace.slotType == TypeOfWorkPlace.Busy)
        {
            int currentLevel = workplace.level;
            int maxLevel = workplace.maxLevel;

            // All three must hold: branded, worker at its own max level, and that max equal to the
            // network maximum; for example branded, level 5, max 5, network max 5.
            if (MakeBrand.Instance.isBranded)
            {
                if (currentLevel == maxLevel)
                {
                    if (maxLevel == MapGasStationUpgradeInfo.Instance.GetMaxLevelCurrentGasStation())
                    {
                        brandSpriteUI.sprite2D = MakeBrand.Instance.selectedBrandIconsForAvatars;
                    }
                }
            }
            workerSpriteUI.sprite2D = ListOfStaff.Instance.WorkerSprite(currentLevel);
            workerNameLabel.text = workplace.workerName;
            lvlLabel.text = "LV";
            CustomTools.ToggleGridElements(listOfStars, maxLevel);
            CustomTools.SetStarsSprite(listOfStars, currentLevel);
        }
        else
        {
            workerNameLabel.text = string.Empty;
            lvlLabel.text = string.Empty;
        }
    }

    public void AddEnableStar()
    {
        // Expects level of at least 1; at level 1 it animates the star at index 0.
        listOfStars[workplace.level - 1].GetComponent<MapWorkplaceStar>().EnableTweens();
    }

    public void OpenUpgradeWorkplaceDialogWindow()
    {
        // Disabled slots open the warning; other slots open the worker window only below max
        // level, so a maxed slot ignores the click.
        if (workplace.slotType != TypeOfWorkPlace.Disable)
        {
            if (workplace.level < workplace.maxLevel)
            {
                MapGasStationUpgradeInfo.Instance.SelectWorkplace(this);
            }
        } else
        {
            MapGasStationUpgradeInfo.Instance.OpenUpgradeStationWarningDialog();
        }
    }
}
