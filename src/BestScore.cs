using UnityEngine;

/// <summary>
/// The records total, kept in PlayerPrefs.
/// </summary>
public class BestScore : MonoBehaviour
{
    public static BestScore Instance;

    void Awake()
    {
        Instance = this;
    }

    public void SaveRecords(int value)
    {
        PlayerPrefs.SetInt("Records", PlayerPrefs.GetInt("Records", 0) + value);
    }
}
