/*
 * Holds the table of active items in one instance kept across scene loads; other code stores an
 * item's index in this array as the selection, and later copies destroy themselves.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ActiveItems
{
    public string name;
    public string info;
    public bool selectable;
    public List<string> costs = new List<string>();
    public GameObject gameObject;
}

public class activeItemsManager : MonoBehaviour
{
    public static activeItemsManager instance;
    public ActiveItems[] activeItems;

    void Awake()
    {
        if (instance == null) { instance = this; }
        else { Destroy(gameObject); return; }
        DontDestroyOnLoad(gameObject);
    }
}
