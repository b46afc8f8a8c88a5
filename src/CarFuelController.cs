using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public enum DirectionCar { Left, Right, All }

/// <summary>
/// Sits on a child of the car. It queues at the pump with the shortest queue on its side and
/// drives in when it is first and the pump is free.
/// </summary>
public class CarFuelController : MonoBehaviour
{
    public DirectionCar direction;
    public Renderer[] coloredParts;
    public bool isHaveCap;
    public GameObject openedCap;
    public bool isFullFuel;

    HoseFuel hoseFuel;

    void Start()
    {
        hoseFuel = Game3d.Instance.GetHoseFuel(direction);
        hoseFuel.AddCarInQueue(this);
    }

    void Update()
    {
        if (hoseFuel.CFC == null && !hoseFuel.queueStopper.activeSelf && hoseFuel.carsInQueue.Peek() == this)
        {
            hoseFuel.CarDrove(this);
            transform.parent.GetComponent<CarAIControl>().SetDriving(false);
        }
    }

    public void OpenCap()
    {
        openedCap.SetActive(true);
    }

    public void CloseCap()
    {
        openedCap.SetActive(false);
    }
}
