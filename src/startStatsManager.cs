/*
 * Holds the selectable start options (classes, gloves, boots and equipment), each with a list of
 * stat-name and value pairs, in one singleton that survives scene loads. The first instance keeps
 * the slot, and later copies destroy themselves before DontDestroyOnLoad.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StartStats
{
    public string name;
    public string info;
    public bool selectable;
    public StartStatsStats[] thisStartStatsStats;
    public List<string> costs = new List<string>();
}

[System.Serializable]
public class StartStatsStats
{
    public string stat;
    public float value;
}

public class startStatsManager : MonoBehaviour
{
    public static startStatsManager instance;

    public StartStats[] startClass;
    public StartStats[] gloves;
    public StartStats[] boots;
    public StartStats[] equipment;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }
}
