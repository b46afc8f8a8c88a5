using UnityEngine;

/// <summary>
/// The kinds of gas and, for each location, the kind that each of the three columns pours.
/// </summary>
public class GasTypes : MonoBehaviour
{
    [System.Serializable]
    public class GasType
    {
        public string gasName;
        public float pricePerLiter;

        public float GenerateCost(float liters)
        {
            return liters * pricePerLiter;
        }
    }

    [System.Serializable]
    public class NumbersForScene
    {
        public int[] numbers;
    }

    public static GasTypes Instance;

    public GasType[] gasTypes;
    public NumbersForScene[] numbersForScene;

    void Awake()
    {
        Instance = this;
    }
}
