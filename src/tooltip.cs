/*
 * Shows the first tooltip queued in the game manager, fading it in and out in the manager's
 * current UI color. It removes the tooltip from the queue once its cycle ends, and the next one
 * then starts.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class tooltip : MonoBehaviour
{
    public gameManager myGameManager;
    private float timer;
    private float opacity;

    private void setToolTip()
    {
        if(myGameManager.tooltips.Count > 0)
        {
            GetComponent<TextMeshProUGUI>().text = myGameManager.tooltips[0];
            opacity = 0;
            // The timer runs a 0.3s fade-in, 3s fully visible and a 0.3s fade-out. Opacity then
            // stays 0 until 5.6s, when the entry is removed and the timer resets. For example, at
            // 0.15s opacity is 0.5.
            if(timer <= 0.3f)
            {
                opacity = timer/0.3f;
            }
            else if(timer <= 3.3f)
            {
                opacity = 1;
            }
            else if(timer <= 3.6f)
            {
                opacity = (3.6f-timer)/0.3f;
            }
            else if(timer > 5.6f)
            {
                timer = 0;
                myGameManager.tooltips.Remove(myGameManager.tooltips[0]);
            }
            timer += Time.deltaTime;
        }
    }

    void Update()
    {
        switch(myGameManager.UIColor)
        {
            case 0:
                GetComponent<TextMeshProUGUI>().color = myGameManager.yellow;
                GetComponent<TextMeshProUGUI>().alpha = myGameManager.yellow.a * opacity;
                break;
            case 1:
                GetComponent<TextMeshProUGUI>().color = myGameManager.green;
                GetComponent<TextMeshProUGUI>().alpha = myGameManager.green.a * opacity;
                break;
        }
        // setToolTip runs after the color is set, so the alpha uses the previous frame's opacity.
        setToolTip();
    }
}
