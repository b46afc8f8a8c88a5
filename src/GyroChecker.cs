using UnityEngine;

/// <summary>
/// The player's choice between gyro and touch control.
/// </summary>
public class GyroChecker : MonoBehaviour
{
    public static GyroChecker Instance;
    public bool isGyro;

    void Awake()
    {
        Instance = this;
    }

    public void SelectTouch()
    {
        isGyro = false;
    }

    public void SetGyroChecker()
    {
        Input.gyro.enabled = isGyro;
    }
}
