using UnityEngine;

/// <summary>
/// Records whether the car is being recovered at the pump, and how fast.
/// </summary>
public class CarDamageGenerator : MonoBehaviour
{
    public bool isRecover;
    public float recoverSpeed;

    public void SetRecover(bool flag, float speed)
    {
        isRecover = flag;
        recoverSpeed = speed;
    }
}
