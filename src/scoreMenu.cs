/*
 * Loads the saved score data, then writes the four running totals and the high score rows into
 * their text objects, all formatted by globalFunctions.formatScore.
 */
using UnityEngine;
using TMPro;

public class scoreMenu : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject totalValue;
    public GameObject extractedValue;
    public GameObject shotsValue;
    public GameObject enemiesValue;
    public GameObject scoreBoard;

    void Start()
    {
        myGameManager.LoadScores();

        totalValue.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(myGameManager.totalScore);
        extractedValue.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(myGameManager.extractedScore);
        shotsValue.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(myGameManager.shotsFired);
        enemiesValue.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(myGameManager.enemiesKilled);

        // Row i shows highScores[i]: its child 1 gets the name and child 2 the formatted score,
        // and child 0 is left as it is.
        for (int i = 0; i < scoreBoard.transform.childCount; i++)
        {
            scoreBoard.transform.GetChild(i).GetChild(1).GetComponent<TextMeshProUGUI>().text = myGameManager.highScores[ i ].name;
            scoreBoard.transform.GetChild(i).GetChild(2).GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(myGameManager.highScores[ i ].score);
        }       
    }
}
