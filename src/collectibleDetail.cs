/*
 * Shows one collectible's detail panel and lets the player buy or sell it against extracted funds.
 * setContent finds the selected code in matsList to get the name, image and prices, and in
 * MatsManager.totalMats to get the owned amount, then caches those numbers in private fields.
 * buyCollectible and sellCollectible change the cached amount and funds, write them back to
 * totalMats and gameManager.extractedScore, and refresh the texts. Errors go into errorText, which
 * Update shows and clears about a second later. Disabling the panel saves loadout and scores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Linq;

public class collectibleDetail : MonoBehaviour
{
    public gameManager myGameManager;
    /// <summary>
    /// Set before the panel is enabled; an empty code returns early and leaves the panel's texts as
    /// they were.
    /// </summary>
    public string code;
    public GameObject img;
    public GameObject title;
    public GameObject amount;
    public GameObject pricebuy;
    public GameObject pricesell;
    public GameObject funds;
    public GameObject error;

    private MatsManager matsManager;
    private matsList thisMatsList;
    private bool bInit;
    /// <summary>
    /// Non-empty text starts the one-second display in Update and is cleared to empty when that
    /// timer runs out.
    /// </summary>
    private string errorText = "";
    private int amountNumber;
    private int pricebuyNumber;
    private int pricesellNumber;
    private int fundsNumber;
    private float errorTimer;


    public void buyCollectible(){
        // The comparison is strict, so funds can reach exactly zero: 100 funds and a price of 100
        // buys the item and leaves 0.
        if(fundsNumber < pricebuyNumber){
            errorText = "Not enough funds";
            return;
        }

        fundsNumber -= pricebuyNumber;
        myGameManager.extractedScore = fundsNumber;
        funds.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(fundsNumber);

        amountNumber++;
        // Writes the new count to the first totalMats entry with this code, or adds a new entry
        // when none exists yet.
        IEnumerable<MatCollected> query = matsManager.totalMats.Where(totalMats => totalMats.code == code);
        if(query.ToList().Count > 0){
            query.ToList()[0].amount =amountNumber;
        }else{
            MatCollected newMatCollected = new MatCollected();
            newMatCollected.code = code;
            newMatCollected.amount =amountNumber;
            matsManager.totalMats.Add(newMatCollected);
        }
        amount.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(amountNumber);
    }


    public void sellCollectible(){
        if(amountNumber <= 0){
            errorText = "You don't have any";
            return;
        }


        amountNumber--;
        IEnumerable<MatCollected> query = matsManager.totalMats.Where(totalMats => totalMats.code == code);
        if(query.ToList().Count > 0){
            query.ToList()[0].amount =amountNumber;
        }else{
            MatCollected newMatCollected = new MatCollected();
            newMatCollected.code = code;
            newMatCollected.amount =amountNumber;
            matsManager.totalMats.Add(newMatCollected);
        }
        amount.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(amountNumber);

        // The refund is the halved cost worked out in setContent.
        fundsNumber += pricesellNumber;
        myGameManager.extractedScore = fundsNumber;
        funds.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(fundsNumber);
    }


    private void setContent(){

        if(code == ""){
            return;
        }

        IEnumerable<Mat> query1 = thisMatsList.list.Where(list => list.code == code);
        if(query1.ToList().Count == 0){
            return;
        }
        Mat currentMat = query1.ToList()[0];

        img.GetComponent<Image>().sprite = currentMat.image;
        title.GetComponent<TextMeshProUGUI>().text = currentMat.name;
        pricebuyNumber = currentMat.cost;
        pricebuy.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(pricebuyNumber);
        // Integer division rounds down: a cost of 15 sells for 7.
        pricesellNumber = currentMat.cost/2;
        pricesell.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(pricesellNumber);

        IEnumerable<MatCollected> query2 = matsManager.totalMats.Where(totalMats => totalMats.code == code);
        if(query2.ToList().Count > 0){
            amountNumber = query2.ToList()[0].amount;
        }else{
            amountNumber =0;
        }
        amount.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(amountNumber);
        // Funds are read again on each enable, so buys and sells start from the shared
        // extractedScore.
        fundsNumber = myGameManager.extractedScore;
        funds.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(fundsNumber);

    }


    void OnEnable()
    {
        // OnEnable runs before Start on first activation, when matsManager and thisMatsList are
        // still unset; Start fills the panel that first time.
        if(bInit){
            setContent();
        }
    }

    void OnDisable()
    {
        myGameManager.SaveLoadout();
        myGameManager.SaveScores();
    }

    void Start()
    {
        matsManager = MatsManager.instance;
        thisMatsList = matsList.instance;
        setContent();
        bInit = true;
    }

    void Update()
    {
        // Arms a one-second timer only when a message is pending and nothing is shown yet, so the
        // timer starts once per message.
        if(errorText != "" && error.GetComponent<TextMeshProUGUI>().text == ""){
            errorTimer = 1;
        }
        if(errorTimer < 0){
            errorText = "";
        }
        error.GetComponent<TextMeshProUGUI>().text = errorText;
        errorTimer -= Time.deltaTime;
    }
}
