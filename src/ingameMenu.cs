/*
 * Runs a level's pause, game-over and game-won flow from gameManager flags. Start resets those
 * flags, clears the current run's collectibles on level 1 and seeds the tooltips with the level
 * label. Every frame, Update lets Cancel toggle pause, applies the pause to Time.timeScale, and
 * calls showGameOver or showGameWon once each when gameManager reports that outcome. Both outcome
 * screens list the collectibles gathered this run and then save scores and loadout. A loss drops
 * those collectibles, while a win adds them to the totals and adds the score to extracted funds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ingameMenu : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject menuObject;
    public GameObject gameOver;
    public GameObject gameWon;
    public GameObject collectiblesOverview;
    public GameObject gameOverCollectiblesContainer;
    public GameObject gameWonCollectiblesContainer;
    public GameObject settingsObject;

    private AudioManager audioManager;
    private bool bGameOver = false;
    private bool bGameWon = false;
    private MatsManager matsManager;

    private void pauseGame(){

        // Called every frame, so any change to isPaused takes effect on the next Update.
        if(myGameManager.isPaused){
            Time.timeScale = 0;
        }else{
            Time.timeScale = 1;
        }

    }

    private void toggleMenu(){

        menuObject.SetActive(myGameManager.isPaused);

    }

    private void showGameOver(){
        
        // Set first so Update never runs this twice for one loss.
        bGameOver = true;
        gameOver.SetActive(true);
        audioManager.Play("lose1", 1);

        // Ends any loading state, so the cursor and crosshair leave their reloading look.
        myGameManager.isLoading = false;
        myGameManager.totalScore += myGameManager.score;
        myGameManager.graveDepth = myGameManager.levelDepth;
        // The grave score averages the run score with the value of the collectibles carried: 300
        // and 100 give 200.
        myGameManager.graveScore = (myGameManager.score + matsManager.getCurrentMatsValue()) / 2;

        List<Mat> mats = matsList.instance.list;

        if(matsManager.currentMats.Count > 0){
            for(int i = 0; i < matsManager.currentMats.Count; i++){
                // Only collectibles with a positive amount and a matching matsList entry get an
                // overview tile.
                if(matsManager.currentMats[i].amount > 0){
                    IEnumerable<Mat> query = mats.Where(mats=> mats.code == matsManager.currentMats[i].code);
                    if(query.ToList().Count > 0){
                        GameObject thisCollectiblesOverview = Instantiate(collectiblesOverview, gameOverCollectiblesContainer.transform);
                        thisCollectiblesOverview.GetComponent<Image>().sprite = query.ToList()[0].image;
                        thisCollectiblesOverview.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = matsManager.currentMats[i].amount.ToString();
                    }
                }
            }
        }



        // Clearing after the tiles are built drops the run's collectibles without adding them to
        // the totals.
        matsManager.clearCurrentMats();

        myGameManager.SaveScores();
        myGameManager.SaveLoadout();
    }

    private void showGameWon(){
        
        bGameWon = true;
        gameWon.SetActive(true);
        audioManager.Play("win1", 1);

        myGameManager.isLoading = false;
        myGameManager.totalScore += myGameManager.score;
        myGameManager.extractedScore += myGameManager.score;

        // Walks up from the last slot, which after the sort below holds the lowest score, and
        // replaces the first score below this run's. With [500, 300, 100] and a score of 250, the
        // 100 becomes 250.
        for (int i = myGameManager.highScores.Count - 1; i >= 0; i--){
            if(myGameManager.highScores[i].score < myGameManager.score){
                myGameManager.highScores[i].score = myGameManager.score;
                // The entry's name becomes today's date as year.month.day, with each part
                // zero-padded to at least two digits.
                myGameManager.highScores[i].name = System.DateTime.Today.Year.ToString("D2") + "." + System.DateTime.Today.Month.ToString("D2") + "." + System.DateTime.Today.Day.ToString("D2");
                break;
            }
            
        }
        // Sorts again in descending order so the replaced entry moves to its rank.
        myGameManager.highScores.Sort((x, y) => y.score.CompareTo(x.score));

        List<Mat> mats = matsList.instance.list;

        if(matsManager.currentMats.Count > 0){
            for(int i = 0; i < matsManager.currentMats.Count; i++){
                if(matsManager.currentMats[i].amount > 0){
                    IEnumerable<Mat> query = mats.Where(mats=> mats.code == matsManager.currentMats[i].code);
                    if(query.ToList().Count > 0){
                        GameObject thisCollectiblesOverview = Instantiate(collectiblesOverview, gameWonCollectiblesContainer.transform);
                        thisCollectiblesOverview.GetComponent<Image>().sprite = query.ToList()[0].image;
                        thisCollectiblesOverview.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = matsManager.currentMats[i].amount.ToString();
                    }    
                }
            }
        }

        // Unlike a loss, a win keeps the run's collectibles by adding them to the totals.
        matsManager.addCurrentToTotal();

        myGameManager.SaveScores();
        myGameManager.SaveLoadout();
    }

    void Start()
    {
        myGameManager.isPaused = false;
        myGameManager.isGameOver = false;
        myGameManager.isGameWon = false;
        myGameManager.isLooting = false;
        myGameManager.lockPlayerControls = false;
        audioManager = AudioManager.instance;
        matsManager = MatsManager.instance;
        
        // Level 1 starts a new run, so collectibles from an earlier run are dropped; deeper levels
        // keep them.
        if(myGameManager.levelDepth == 1){
            matsManager.clearCurrentMats();
        }


        myGameManager.tooltips = new List<string>();
        myGameManager.tooltips.Add("Level " + myGameManager.levelDepth.ToString());
    }

    // Update is called once per frame
    void Update()
    {
        // Pause cannot be toggled during game over or looting, and settings close on every toggle.
        if(Input.GetButtonDown("Cancel") && !myGameManager.isGameOver && !myGameManager.isLooting){
            myGameManager.isPaused = !myGameManager.isPaused;

            toggleMenu();
            settingsObject.SetActive(false);
        }

        pauseGame();

        if(myGameManager.isGameOver && !bGameOver){
            showGameOver();
        }

        if(myGameManager.isGameWon && !bGameWon){
            showGameWon();
        }

    }

}
