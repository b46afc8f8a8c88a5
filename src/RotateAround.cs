using UnityEngine;

/// <summary>
/// Turns the wheel at its speed, in degrees a second, slowing by its deceleration until it stops.
/// </summary>
public class RotateAround : MonoBehaviour
{
    public float speed;
    public float deceleration = 500;
    float angle;

    public void Play(int amount)
    {
        speed = amount;
    }

    void Update()
    {
        if (speed > 0)
        {
            angle += speed * Time.deltaTime;
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
            speed = Mathf.Max(0, speed - deceleration * Time.deltaTime);
        }
    }
}
