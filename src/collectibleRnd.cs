/*
 * Picks a weighted random material for a collectible when it spawns. Each material goes into a
 * table once per point of drop chance, so chance 3 is three times as likely as chance 1. The pick
 * sets the collectible's type and its child sprite.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class collectibleRnd : MonoBehaviour
{
    void Start()
    {
        var matsAvailable = matsList.instance.list.Where(m => m.dropChance > 0).ToList();
        var percentTable = new List<Mat>();
        Mat chosenMat;
        int randomNr;

        foreach (Mat m in matsAvailable)
        {
            for (int i = 0; i < m.dropChance; i++)
            {
                percentTable.Add(m);
            }
        }

        randomNr = UnityEngine.Random.Range(0, percentTable.Count);

        chosenMat = percentTable[randomNr];

        GetComponent<collectible>().type = chosenMat.code;
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = chosenMat.image;
    }
}
