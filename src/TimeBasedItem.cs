using System;
using UnityEngine;

/// <summary>
/// An item that is available again once its cooldown has passed since the time saved under its key.
/// </summary>
public class TimeBasedItem : MonoBehaviour
{
    public bool available;
    public string key;
    public float cooldownSeconds;

    public void CheckLastTimeOnStart()
    {
        string lastTime = PlayerPrefs.GetString(key, string.Empty);

        // With no time saved, the item is available.
        available = lastTime == string.Empty || (DateTime.Now - DateTime.FromBinary(Convert.ToInt64(lastTime))).TotalSeconds >= cooldownSeconds;
    }
}
