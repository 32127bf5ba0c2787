/*
 * Each frame, sets this object's TextMeshPro text color to the manager's yellow when UIColor is 0
 * or green when it is 1; other values leave it unchanged.
 */
using UnityEngine;
using TMPro;

public class UIColor : MonoBehaviour
{
    public gameManager myGameManager;
    void Update()
    {
        switch(myGameManager.UIColor)
        {
            case 0:
                GetComponent<TextMeshProUGUI>().color = myGameManager.yellow;
                break;
            case 1:
                GetComponent<TextMeshProUGUI>().color = myGameManager.green;
                break;
        }
    }
}
