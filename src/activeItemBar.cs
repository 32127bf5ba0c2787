/*
 * Draws a horizontal fill bar by resizing its first child's RectTransform width, mapping a 0–1
 * fraction to a width offset from -300 to 0. Each frame it also recolors the frame and the fill
 * from the game manager's UI color setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class activeItemBar : MonoBehaviour
{
    public gameManager myGameManager;
    Transform activeBar;

    public float setBar(float percentage)
    {
        // Example: 0.5 gives -150, and getBar reverses it as (300 - 150) / 300 = 0.5. The method
        // returns the width, not the fraction.
        percentage = -300f + 300f * percentage;
        activeBar.GetComponent<RectTransform>().sizeDelta = new Vector2(percentage, 6f);
        return percentage;
    }

    public float getBar()
    {
        float percentage = (300f + activeBar.GetComponent<RectTransform>().sizeDelta.x) / 300f;
        return percentage;
    }

    void Start()
    {
        activeBar = transform.GetChild(0);
    }

    void Update()
    {
        // Only UIColor values 0 and 1 change the colors; any other value leaves the current colors
        // in place.
        switch (myGameManager.UIColor)
        {
            default:
                break;

            case 0:
                GetComponent<Image>().color = myGameManager.yellow;
                activeBar.GetComponent<Image>().color = myGameManager.yellow;
                break;

            case 1:
                GetComponent<Image>().color = myGameManager.green;
                activeBar.GetComponent<Image>().color = myGameManager.green;
                break;
        }
    }
}
