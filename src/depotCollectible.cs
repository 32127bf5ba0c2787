/*
 * Builds the depot's scrolling list of every collectible, showing its name, owned amount, price
 * and image, and opens the collectibleDetail panel when an entry is clicked. Start loads saved
 * loadout and scores, shows extractedScore as funds and spawns one button per matsList entry.
 * Opening a detail hides this panel, which saves on disable. When the panel is shown again,
 * OnEnable reloads the saves, refreshes amounts and funds, and puts focus back on the entry that
 * was opened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using UnityEngine.EventSystems;

public class depotCollectible : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject funds;
    public GameObject listContent;
    public GameObject spawnButton;
    public GameObject collectibleDetail;
    public GameObject collectibleDetailBack;

    private MatsManager matsManager;
    private matsList thisMatsList;
    private GameObject selectedSpawnButton;
    private bool bInit;


    /// <summary>
    /// The back button is pointed at this panel so that returning from the detail turns the list
    /// back on.
    /// </summary>
    public void openCollectibleDetail(GameObject thisButton, string code = ""){
        selectedSpawnButton = thisButton;
        collectibleDetail.GetComponent<collectibleDetail>().code = code;
        this.gameObject.SetActive(false);
        collectibleDetail.SetActive(true);
        collectibleDetailBack.GetComponent<buttons>().showObject = this.gameObject;
    }

    private void setFunds(){
        funds.GetComponent<TextMeshProUGUI>().text = globalFunctions.formatScore(myGameManager.extractedScore);
    }

    private void setCollectibleList(){

        for (int i = 0; i < thisMatsList.list.Count; i++)
        {
            Mat currentMat = thisMatsList.list[i];
            GameObject thisSpawnedButton = Instantiate(spawnButton, listContent.transform, false);
            // Entries are stacked 90 units apart going down from the content's origin: the third
            // entry (i = 2) sits at y = -180.
            thisSpawnedButton.GetComponent<RectTransform>().localPosition = new Vector3(0, -90 * (i), 0);
            // updateCollectibleList later matches this code against totalMats.
            thisSpawnedButton.GetComponent<collectibleItems>().code = currentMat.code;

            // Relies on the prefab layout: child 0 is the name text, child 1 holds the amount and
            // price texts, and child 2 is the image.
            thisSpawnedButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = currentMat.name;

            IEnumerable<MatCollected> query1 = matsManager.totalMats.Where(totalMats => totalMats.code == currentMat.code);
            if(query1.ToList().Count > 0){
                thisSpawnedButton.transform.GetChild(1).GetChild(0).GetComponent<TextMeshProUGUI>().text = "Amount: " + globalFunctions.formatScore(query1.ToList()[0].amount);
            }else{
                thisSpawnedButton.transform.GetChild(1).GetChild(0).GetComponent<TextMeshProUGUI>().text = "Amount: 0";
            }
            thisSpawnedButton.transform.GetChild(1).GetChild(1).GetComponent<TextMeshProUGUI>().text = "Price: " + globalFunctions.formatScore(currentMat.cost);
            
            thisSpawnedButton.transform.GetChild(2).GetComponent<Image>().sprite = currentMat.image;

            // currentMat is declared inside the loop, so each listener captures its own
            // collectible's code.
            thisSpawnedButton.GetComponent<Button>().onClick.AddListener(() => openCollectibleDetail(thisSpawnedButton, currentMat.code));
        }

        // Needs at least one entry; an empty matsList leaves no child 0 to select.
        this.GetComponent<setSelectedGameObject>().selectThisGameObject(listContent.transform.GetChild(0).gameObject);
        // The content height leaves off the last 10 units: 5 entries give 90 * 5 - 10 = 440.
        listContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 90 * thisMatsList.list.Count - 10);
    }

    private void updateCollectibleList(){
        foreach(Transform child in listContent.transform){
            IEnumerable<MatCollected> query1 = matsManager.totalMats.Where(totalMats => totalMats.code == child.GetComponent<collectibleItems>().code);
            if(query1.ToList().Count > 0){
                child.transform.GetChild(1).GetChild(0).GetComponent<TextMeshProUGUI>().text = "Amount: " + globalFunctions.formatScore(query1.ToList()[0].amount);
            }else{
                child.transform.GetChild(1).GetChild(0).GetComponent<TextMeshProUGUI>().text = "Amount: 0";
            }
        }
    }

    void OnEnable()
    {
        if(bInit){
            // Reloads saved data because the detail panel saves on disable, so amounts and funds
            // bought or sold there show up here.
            myGameManager.LoadLoadout();
            myGameManager.LoadScores();
            setFunds();
            updateCollectibleList();
            // Falls back to the first entry when no detail has been opened yet.
            if(selectedSpawnButton){
                selectedSpawnButton.GetComponent<collectibleItems>().setGameObjectHover();
                this.GetComponent<setSelectedGameObject>().selectThisGameObject(selectedSpawnButton);
            }else{
                listContent.transform.GetChild(0).GetComponent<collectibleItems>().setGameObjectHover();
                this.GetComponent<setSelectedGameObject>().selectThisGameObject(listContent.transform.GetChild(0).gameObject);
            }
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
        myGameManager.LoadLoadout();
        myGameManager.LoadScores();
        setFunds();
        setCollectibleList();
        bInit = true;
    }

    void Update()
    {
        
    }
}
