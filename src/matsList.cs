/*
 * Holds the material catalogue, with name, code, cost, drop chance and image for each entry, in
 * one instance kept across scene loads; MatCollected pairs a code with a count.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class Mat
{
    public string name;
    public string code;
    public int cost;
    public int dropChance;
    public Sprite image;
}

[System.Serializable]
public class MatCollected
{
    public string code;
    public int amount;
}


public class matsList : MonoBehaviour
{
    public static matsList instance;
    public List<Mat> list;


    void Awake()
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
