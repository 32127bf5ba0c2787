using UnityEngine;
using TMPro;

/// <summary>
/// Countdown score: 10 points are taken off for each full second, the last 100 points tick audibly,
/// and the game ends at zero or below.
/// </summary>
public class score : MonoBehaviour
{
    public gameManager myGameManager;

    float scoreTimeCounter = 0;

    private AudioManager audioManager;

    int prevScore;

    void scoreTimer()
    {
        // The counter is zeroed instead of reduced by one, so any time past the second is dropped.
        // At 60 fps about 1.0 to 1.017 seconds pass between deductions.
        if(scoreTimeCounter >= 1)
        {
            myGameManager.score-=10;
            scoreTimeCounter = 0;

            // Ticks only when this frame actually lowered the score, e.g. a drop from 110 to 100
            // ticks but a score sitting at 100 does not.
            if(myGameManager.score <= 100 && prevScore > myGameManager.score)
            {
                audioManager.Play("tick1",1.0f); 
            }
        }
        prevScore = myGameManager.score;
        scoreTimeCounter += Time.deltaTime;
    }

    void Start()
    {
        audioManager = AudioManager.instance;
        
    }

    void Update()
    {
        scoreTimer();

        GetComponent<TextMeshProUGUI>().text = myGameManager.score.ToString();

        // Only sets the flags. The pause they start stops the countdown too, as ingameMenu then
        // sets the time scale to 0.
        if(myGameManager.score <= 0)
        {
            myGameManager.isGameOver = true;
            myGameManager.isPaused = true;
        }
    }
}
