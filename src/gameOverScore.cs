/*
 * Shows gameManager.score as plain text once, when the object starts.
 */
using UnityEngine;
using TMPro;

public class gameOverScore : MonoBehaviour
{
    public gameManager myGameManager;
    
    
    void Start()
    {
        this.GetComponent<TextMeshProUGUI>().text = myGameManager.score.ToString();
    }
}
