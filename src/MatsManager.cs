/*
 * Keeps one instance alive across scene loads that counts the materials picked up in the current
 * run and a running total across runs. Pickups are added to currentMats by code. addCurrentToTotal
 * merges them into totalMats and starts a fresh current list, and getCurrentMatsValue prices the
 * current list against the matsList catalogue.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using UnityEngine;

public class MatsManager : MonoBehaviour
{
    public List<MatCollected> currentMats = new List<MatCollected>();
    public List<MatCollected> totalMats = new List<MatCollected>();
    
    public static MatsManager instance;

    void Awake()
    {
        // A later copy destroys itself, so instance keeps the first one.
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

    public void addCurrentMat(string code = "")
    {
        if(code == "")
        {
            return;
        }

        var hasCurrentMatSearch = currentMats.Where(currentMats => currentMats.code == code);

        if (hasCurrentMatSearch.ToList().Count > 0)
        {
            MatCollected curMat = hasCurrentMatSearch.ToList()[0];
            currentMats.Find(currentMats => currentMats == curMat).amount += 1;
        }
        else
        {
            MatCollected newMat = new MatCollected();
            newMat.code = code;
            newMat.amount = 1;
            currentMats.Add(newMat);
        }
    }

    public void addCurrentToTotal()
    {
        for (int i = 0; i < currentMats.Count; i++)
        {
            if (totalMats.Where(totalMats => totalMats.code == currentMats[i].code).ToList().Count > 0)
            {
                totalMats.Find(totalMats => totalMats.code == currentMats[i].code).amount += currentMats[i].amount;
            }
            else
            {
                // A new code moves the current entry object itself into the totals. Replacing
                // currentMats next leaves that object held only by totalMats.
                totalMats.Add(currentMats[i]);
            }
        }

        clearCurrentMats();
    }

    public void clearCurrentMats()
    {
        currentMats = new List<MatCollected>();
    }

    public int getCurrentMatsValue()
    {
        int currentMatsValue = 0;
        List<Mat> mats = matsList.instance.list;

        for (int i = 0; i < currentMats.Count; i++)
        {
            var hasMatSearch = mats.Where(mats => mats.code == currentMats[i].code);

            if (hasMatSearch.ToList().Count > 0)
            {
                // Codes missing from the catalogue add nothing; for example, 3 of a material
                // costing 10 add 30.
                currentMatsValue += hasMatSearch.ToList()[0].cost * currentMats[i].amount;
            }
        }

        return currentMatsValue;
    }
}
