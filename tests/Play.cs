using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scenes that the start builds, as its commands do.
/// </summary>
static class Play
{
    /// <summary>
    /// Builds the map and runs its first frame; unless asked, the tutorials count as seen.
    /// </summary>
    public static void Map(bool clear = true, bool firstRun = false)
    {
        Engine.Reset();
        if (clear)
        {
            PlayerPrefs.DeleteAll();
            if (!firstRun)
            {
                PlayerPrefs.SetInt("MapTutorial", 10);
                PlayerPrefs.SetInt("PetTutorialNGUI_1", 10);
            }
        }
        SceneManager.scenes["GAME3D"] = Game3dScene.Build;
        MapScene.Build();
        Engine.Frame(0.05f);
    }

    /// <summary>
    /// Selects the station and enters it, then runs the frame that starts the shift and one more; cars names
    /// the one car prefab that the route keeps.
    /// </summary>
    public static Game3d Enter(int station, bool firstRun = false, string cars = null)
    {
        Map(firstRun: firstRun);
        Tap("Station" + station);
        Tap("BtnEnterStation");
        Engine.Frame(0.05f);
        if (cars != null)
        {
            WaypointRoute.Instance.carPrefabs = new[] { Engine.objects.First(o => o.name == cars) };
            WaypointRoute.Instance.itemPerRoute = 1;
        }
        Engine.Run(0.1f);
        return Game3d.Instance;
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    public static bool Shown(string name) { return Find(name) != null; }
    public static void Run(float seconds) { Engine.Run(seconds); }
    public static HoseFuel Pump(int i) { return Game3d.Instance.hoseFuels_All[i]; }

    public static void Tap(string name, string method = "OnClick", object value = null)
    {
        Find(name).SendMessage(method, value);
    }

    public static void Place(string name, float x, float z)
    {
        Find(name).transform.position = new Vector3(x, 0, z);
        Run(0.1f);
    }

    public static List<GameObject> Children(string name)
    {
        Transform t = Find(name).transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).ToList();
    }

    public static void RunUntil(Func<bool> done, float seconds = 30)
    {
        for (float t = 0; t < seconds && !done(); t += 0.05f)
            Engine.Frame(0.05f);
        Xunit.Assert.True(done());
    }
}
