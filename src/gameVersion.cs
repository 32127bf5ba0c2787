/*
 * Shows gameManager.gameVersion in this object's text once, at start.
 */
using UnityEngine;
using TMPro;

public class gameVersion : MonoBehaviour
{
    public gameManager myGameManager;

    void Start()
    {
        this.GetComponent<TextMeshProUGUI>().text = myGameManager.gameVersion;
    }
}
