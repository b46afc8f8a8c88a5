using UnityEngine;

/// <summary>
/// The staff levels, from level 1 up, and the names to hire from.
/// </summary>
public class ListOfStaff : MonoBehaviour
{
    [System.Serializable]
    public class StaffLevel
    {
        public Sprite sprite;
        public int price;
        public float efficiency;
    }

    public static ListOfStaff Instance;

    public StaffLevel[] staffLevels;
    public string[] workerNames;

    void Awake()
    {
        Instance = this;
    }

    public int WorkplaceMaxLevel()
    {
        return staffLevels.Length;
    }

    public Sprite WorkerSprite(int level)
    {
        return staffLevels[level - 1].sprite;
    }

    public float Efficiency(int level)
    {
        return staffLevels[level - 1].efficiency;
    }

    /// <summary>
    /// Stations further down the network cost more: the price is times (stationIndex + 1).
    /// </summary>
    public int WorkerPrice(int level, int stationIndex)
    {
        return staffLevels[level - 1].price * (stationIndex + 1);
    }

    public void NextLevelSprite(int level, UI2DSprite current, UI2DSprite next, Sprite workplaceSprite)
    {
        current.sprite2D = level == 0 ? workplaceSprite : WorkerSprite(level);
        next.sprite2D = WorkerSprite(level + 1);
    }
}
