/*
 * Stores this location's number under LocationNum in PlayerPrefs, then additively loads the GAME3D
 * scene on top of the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LocationScript : MonoBehaviour
{
    public int LocationNum;
	// Use this for initialization
	void Start ()
    {
        PlayerPrefs.SetInt("LocationNum", LocationNum);
        SceneManager.LoadScene("GAME3D", LoadSceneMode.Additive);
	}
}
