/*
 * Randomly fills a parking spot: either the whole spot is removed, or one car is kept and every
 * other car is destroyed.
 */
using UnityEngine;

public class CarParking : MonoBehaviour {
    public GameObject[] cars;
    public GameObject car;

	// Use this for initialization
	void Start () {
	    // Random.Range(0,4) returns 0 to 3, so the spot is removed on one start in four.
	    if (Random.Range(0,4)==0)
        {
            Destroy(this.gameObject);
            return;
        }
        car = cars[Random.Range(0, cars.Length)];
        foreach (GameObject c in cars)
        {
            if (c != car)
            {
                Destroy(c);
            }
        }
	}
}
