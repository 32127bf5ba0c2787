/*
 * Keeps one persistent holder of three item tables, and later copies destroy themselves in Awake.
 * Each item lists named stat values alongside its info text and a selectable flag.
 */
using UnityEngine;

public class itemManager : MonoBehaviour
{
    public static itemManager instance;
    public Items[] commonItems;
    public Items[] specialItems;
    public Items[] rareItems;
    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }
}

[System.Serializable]
public class Items
{
    public string name;
    public string info;
    public bool selectable;
    public ItemStats[] thisItemStats;
}
[System.Serializable]
public class ItemStats
{
    public string stat;
    public float value;
}
