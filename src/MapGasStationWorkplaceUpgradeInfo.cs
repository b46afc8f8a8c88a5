/*
 * One cell in the station-upgrade preview, showing a workplace at the current level or after the
 * upgrade. It builds its star grid once, like the map slot, and shows stars and the LV label only
 * for busy slots. The next-level variant enables one extra star slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapGasStationWorkplaceUpgradeInfo : MonoBehaviour
{
    bool isInitialized;

    [Header("[WorkPlace Data]")]
    public WorkPlace workplace;

    [Header("[WorkPlace UI]")]
    public bool useWorkerSprite;
    public UI2DSprite workplaceSpriteUI;
    public UI2DSprite workerSpriteUI;

    [Header("[S.T.A.R.S]")]
    public GameObject lvlLabel;

    public GameObject parentStars;
    public GameObject prefabStar;
    List<GameObject> listOfStars = new List<GameObject>();

    void InitializationWorkplace()
    {
        if (!isInitialized)
        {
            int stars = ListOfStaff.Instance.WorkplaceMaxLevel();
            listOfStars = CustomTools.SetGrid(parentStars, prefabStar, stars, TypeOfResizeWidget.BaseOnWidth, 5);
            isInitialized = true;
        }

        // All stars are hidden on every call, so a cell that was busy before shows none when it is
        // refilled as Free or Disabled.
        CustomTools.ToggleGridElements(listOfStars, 0);
    }

    public void CurrentLevelUpgradeInfo(WorkPlace _workplace ,Sprite workplaceSprite)
    {
        InitializationWorkplace();

        workplace = _workplace;
        workplaceSpriteUI.sprite2D = workplaceSprite;
        // Cleared before the type check, so non-busy cells never keep an old worker image.
        workerSpriteUI.sprite2D = null;

        if(workplace.slotType == TypeOfWorkPlace.Busy)
        {
            lvlLabel.SetActive(true);

            int currentLevel = workplace.level;
            int maxLevel = workplace.maxLevel;

            if (useWorkerSprite)
            {
                workerSpriteUI.sprite2D = ListOfStaff.Instance.WorkerSprite(currentLevel);
            }

            CustomTools.ToggleGridElements(listOfStars, maxLevel);
            CustomTools.SetStarsSprite(listOfStars, currentLevel);
        }
        else
        {
            lvlLabel.SetActive(false);
        }
    }

    public void NextLevelUpgradeInfo(WorkPlace _workplace, Sprite workplaceSprite)
    {
        InitializationWorkplace();

        workplace = _workplace;
        workplaceSpriteUI.sprite2D = workplaceSprite;
        workerSpriteUI.sprite2D = null;

        if (workplace.slotType == TypeOfWorkPlace.Busy)
        {
            lvlLabel.SetActive(true);

            int currentLevel = workplace.level;
            // Worker max 3 at level 2 enables four star slots and still passes 2 to
            // SetStarsSprite.
            int maxLevel = workplace.maxLevel + 1;

            if (useWorkerSprite)
            {
                workerSpriteUI.sprite2D = ListOfStaff.Instance.WorkerSprite(currentLevel);
            }

            CustomTools.ToggleGridElements(listOfStars, maxLevel);
            CustomTools.SetStarsSprite(listOfStars, currentLevel);
        }
        else
        {
            lvlLabel.SetActive(false);
        }
    }
}
