using UnityEngine;

public enum TypeOfWorkPlace { Disable, Free, Busy }

/// <summary>
/// One staff slot of a station. Level 0 means nobody is hired; maxLevel is the slot's cap.
/// </summary>
[System.Serializable]
public class WorkPlace
{
    public TypeOfWorkPlace slotType;
    public int level;
    public int maxLevel;
    public float efficiency;
    public string workerName;
}
