using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps itemPerRoute cars on the route, made from its car prefabs; a car taken off is replaced.
/// </summary>
public class WaypointRoute : MonoBehaviour
{
    public static WaypointRoute Instance;

    public int itemPerRoute;
    public GameObject[] carPrefabs;
    List<GameObject> items = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        while (items.Count < itemPerRoute)
            items.Add(Instantiate(carPrefabs[Random.Range(0, carPrefabs.Length)], transform));
    }

    public void RemoveItem(GameObject car)
    {
        items.Remove(car);
        Destroy(car);
    }
}
