/*
 * Drives an overlay that lists each entry of one loadout category, preselects the first entry that
 * is not yet selectable, and shows the materials its costs call for next to the player's held
 * amounts. initUnlockLoadoutOverlay rebuilds the item list from the category's manager array and
 * hands the preselected item's cost codes to setUnlockMats. setUnlockMats spawns one material row
 * per code and then shows either the unlock button or the not-enough text. Clicking unlock runs
 * unlockItem on selectedItem, which marks the entry selectable, takes material for each cost code
 * and saves, and then the overlay is rebuilt. Material rows open a collectible detail view, and
 * coming back re-enables this object so OnEnable redraws the materials from curCosts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class unlockLoadout : MonoBehaviour
{
    /// <summary>
    /// Cost codes of the preselected item, one string per unit of material. It is assigned by
    /// reference from that item's costs list, so it is not a copy, and OnEnable redraws the
    /// material rows from it whenever it is non-empty.
    /// </summary>
    public List<string> curCosts = new List<string>();
    public gameManager myGameManager;
    public GameObject title;
    public GameObject listScrollRect;
    public GameObject listContent;
    public GameObject listButton;
    public GameObject matsContent;
    public GameObject matsButton;
    public GameObject unlockButton;
    public GameObject unlockText;
    public GameObject backButton;
    public GameObject collectibleDetail;
    public GameObject collectibleDetailBack;
    /// <summary>
    /// Chooses which manager array initUnlockLoadoutOverlay lists; a value matching no case leaves
    /// the list empty and puts focus on the back button.
    /// </summary>
    public string category;
    /// <summary>
    /// List button whose menuItems type and value unlockItem reads to know which entry to unlock;
    /// it must reference such a button before the unlock button is clicked.
    /// </summary>
    public GameObject selectedItem;
    private GameObject thisSpawnedButton;
    private GameObject newFirstItem;
    /// <summary>
    /// Stops the build loops from replacing newFirstItem once the first entry with selectable false
    /// has been found.
    /// </summary>
    private bool bNewFirstItemSet;
    /// <summary>
    /// Number of list rows built on the last init; content height is 90 * count - 10, so 3 rows
    /// give 260 and 0 rows give -10.
    /// </summary>
    private int count;
    /// <summary>
    /// Guards the single AddListener on the unlock button. onClick listeners accumulate, so without
    /// it each affordable redraw would add another listener and one click would unlock and charge
    /// several times.
    /// </summary>
    private bool bClickEventsSet;

    //**************************
    // FUNCTIONS
    //**************************
    public void initUnlockLoadoutOverlay()
    {
        // Destroy is deferred to the end of the frame, so the old rows still exist while the new
        // ones are spawned.
        clearContentScrollView();

        // Toggling the object fires OnDisable and OnEnable. OnEnable runs here before curCosts is
        // reset, so it redraws the material rows from the previous item's costs, which the code
        // below then redraws or clears on every path.
        gameObject.SetActive(false);
        gameObject.SetActive(true);

        count = 0;
        newFirstItem = null;
        bNewFirstItemSet = false;
        curCosts = new List<string>();

        // Both stay hidden unless setUnlockMats later decides affordability, so a category with
        // nothing left to unlock shows neither.
        unlockButton.SetActive(false);
        unlockText.SetActive(false);

        // Every case follows the same pattern against a different manager array: one row per
        // entry, showing its name and info, with the first entry whose selectable is false
        // becoming the preselected item.
        switch (category)
        {
            //Active Item Types
            case "activeItem":
                title.GetComponent<TextMeshProUGUI>().text = "Unlock Active Item";

                count = activeItemsManager.instance.activeItems.Length;

                for (int i = 0; i < count; i++)
                {
                    thisSpawnedButton = Instantiate(listButton, listContent.transform, false);
                    // Rows are stacked 90 units apart going down: index 0 sits at y 0 and index 2
                    // at y -180.
                    thisSpawnedButton.GetComponent<RectTransform>().localPosition = new Vector3(0, (-90 * i), 0);
                    thisSpawnedButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = activeItemsManager.instance.activeItems[i].name;
                    thisSpawnedButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = activeItemsManager.instance.activeItems[i].info;
                    // disabled mirrors selectable, so an entry that is already selectable is
                    // marked disabled in the list.
                    thisSpawnedButton.GetComponent<menuItems>().disabled = activeItemsManager.instance.activeItems[i].selectable;
                    thisSpawnedButton.GetComponent<menuItems>().type = "activeItem";
                    // type and value together identify the entry; unlockItem switches on type and
                    // indexes the manager array with value.
                    thisSpawnedButton.GetComponent<menuItems>().value = i;
                    thisSpawnedButton.GetComponent<menuItems>().unlockLoadout = gameObject;

                    // Only the first entry whose selectable is false is picked; later such entries
                    // are still listed but change neither the preselection nor curCosts.
                    if (!bNewFirstItemSet && !activeItemsManager.instance.activeItems[i].selectable)
                    {
                        newFirstItem = thisSpawnedButton;
                        bNewFirstItemSet = true;
                        curCosts = activeItemsManager.instance.activeItems[i].costs;
                    }
                }
                break;

            //Starting Classes
            case "class":
                title.GetComponent<TextMeshProUGUI>().text = "Unlock Class";

                count = startStatsManager.instance.startClass.Length;

                for (int i = 0; i < count; i++)
                {
                    thisSpawnedButton = Instantiate(listButton, listContent.transform, false);
                    thisSpawnedButton.GetComponent<RectTransform>().localPosition = new Vector3(0, (-90 * i), 0);
                    thisSpawnedButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.startClass[i].name;
                    thisSpawnedButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.startClass[i].info;
                    thisSpawnedButton.GetComponent<menuItems>().disabled = startStatsManager.instance.startClass[i].selectable;
                    thisSpawnedButton.GetComponent<menuItems>().type = "class";
                    thisSpawnedButton.GetComponent<menuItems>().value = i;
                    thisSpawnedButton.GetComponent<menuItems>().unlockLoadout = gameObject;

                    if (!bNewFirstItemSet && !startStatsManager.instance.startClass[i].selectable)
                    {
                        newFirstItem = thisSpawnedButton;
                        bNewFirstItemSet = true;
                        curCosts = startStatsManager.instance.startClass[i].costs;
                    }
                }
                break;

            //Gloves Types
            case "gloves":
                title.GetComponent<TextMeshProUGUI>().text = "Unlock Gloves";

                count = startStatsManager.instance.gloves.Length;

                for (int i = 0; i < count; i++)
                {
                    thisSpawnedButton = Instantiate(listButton, listContent.transform, false);
                    thisSpawnedButton.GetComponent<RectTransform>().localPosition = new Vector3(0, (-90 * i), 0);
                    thisSpawnedButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.gloves[i].name;
                    thisSpawnedButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.gloves[i].info;
                    thisSpawnedButton.GetComponent<menuItems>().disabled = startStatsManager.instance.gloves[i].selectable;
                    thisSpawnedButton.GetComponent<menuItems>().type = "gloves";
                    thisSpawnedButton.GetComponent<menuItems>().value = i;
                    thisSpawnedButton.GetComponent<menuItems>().unlockLoadout = gameObject;

                    if (!bNewFirstItemSet && !startStatsManager.instance.gloves[i].selectable)
                    {
                        newFirstItem = thisSpawnedButton;
                        bNewFirstItemSet = true;
                        curCosts = startStatsManager.instance.gloves[i].costs;
                    }
                }
                break;

            //Footwear Types
            case "boots":
                title.GetComponent<TextMeshProUGUI>().text = "Unlock Boots";

                count = startStatsManager.instance.boots.Length;

                for (int i = 0; i < count; i++)
                {
                    thisSpawnedButton = Instantiate(listButton, listContent.transform, false);
                    thisSpawnedButton.GetComponent<RectTransform>().localPosition = new Vector3(0, (-90 * i), 0);
                    thisSpawnedButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.boots[i].name;
                    thisSpawnedButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.boots[i].info;
                    thisSpawnedButton.GetComponent<menuItems>().disabled = startStatsManager.instance.boots[i].selectable;
                    thisSpawnedButton.GetComponent<menuItems>().type = "boots";
                    thisSpawnedButton.GetComponent<menuItems>().value = i;
                    thisSpawnedButton.GetComponent<menuItems>().unlockLoadout = gameObject;

                    if (!bNewFirstItemSet && !startStatsManager.instance.boots[i].selectable)
                    {
                        newFirstItem = thisSpawnedButton;
                        bNewFirstItemSet = true;
                        curCosts = startStatsManager.instance.boots[i].costs;
                    }
                }
                break;

            //Equipment Types
            case "equipment":
                title.GetComponent<TextMeshProUGUI>().text = "Unlock Equipment";

                count = startStatsManager.instance.equipment.Length;

                for (int i = 0; i < count; i++)
                {
                    thisSpawnedButton = Instantiate(listButton, listContent.transform, false);
                    thisSpawnedButton.GetComponent<RectTransform>().localPosition = new Vector3(0, (-90 * i), 0);
                    thisSpawnedButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.equipment[i].name;
                    thisSpawnedButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.equipment[i].info;
                    thisSpawnedButton.GetComponent<menuItems>().disabled = startStatsManager.instance.equipment[i].selectable;
                    thisSpawnedButton.GetComponent<menuItems>().type = "equipment";
                    thisSpawnedButton.GetComponent<menuItems>().value = i;
                    thisSpawnedButton.GetComponent<menuItems>().unlockLoadout = gameObject;

                    if (!bNewFirstItemSet && !startStatsManager.instance.equipment[i].selectable)
                    {
                        newFirstItem = thisSpawnedButton;
                        bNewFirstItemSet = true;
                        curCosts = startStatsManager.instance.equipment[i].costs;
                    }
                }
                break;

            //Weapon Types
            case "weapon":
                title.GetComponent<TextMeshProUGUI>().text = "Unlock Weapon";

                count = weaponManager.instance.weapons.Length;

                for (int i = 0; i < count; i++)
                {
                    thisSpawnedButton = Instantiate(listButton, listContent.transform, false);
                    thisSpawnedButton.GetComponent<RectTransform>().localPosition = new Vector3(0, (-90 * i), 0);
                    thisSpawnedButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = weaponManager.instance.weapons[i].name;
                    thisSpawnedButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = weaponManager.instance.weapons[i].info;
                    thisSpawnedButton.GetComponent<menuItems>().disabled = weaponManager.instance.weapons[i].selectable;
                    thisSpawnedButton.GetComponent<menuItems>().type = "weapon";
                    thisSpawnedButton.GetComponent<menuItems>().value = i;
                    thisSpawnedButton.GetComponent<menuItems>().unlockLoadout = gameObject;

                    if (!bNewFirstItemSet && !weaponManager.instance.weapons[i].selectable)
                    {
                        newFirstItem = thisSpawnedButton;
                        bNewFirstItemSet = true;
                        curCosts = weaponManager.instance.weapons[i].costs;
                    }
                }
                break;
        }

        //Check If New First Item Is Set
        if (newFirstItem)
        {
            // The preselected row gets its menuItems selected flag and is handed to
            // setSelectedGameObject, and the scroll view is reset before its costs are drawn.
            newFirstItem.GetComponent<menuItems>().selected = true;
            GetComponent<setSelectedGameObject>().selectThisGameObject(newFirstItem);

            listScrollRect.GetComponent<ScrollRectAutoScroll>().resetScrollView();

            // An item with an empty costs list gets no material rows, and since setUnlockMats is
            // skipped the unlock button stays hidden.
            if (curCosts.Count > 0)
            {
                setUnlockMats(curCosts);
            }
            else
            {
                clearMatsScrollView();
            }
        }
        else
        {
            // No entry has selectable false, or the array is empty, so the materials are cleared
            // and focus goes to the back button instead of a list row.
            clearMatsScrollView();
			GetComponent<setSelectedGameObject>().selectThisGameObject(backButton);
        }

        //Set list rect transform sated size
        listContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, ((90 * count) - 10));
    }

    private void clearContentScrollView()
    {
        foreach (Transform child in listContent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the material rows for a list of cost codes and decides whether the player can
    /// afford them. Each code found in matsList gets its own row, duplicates included, at y = -90 *
    /// i where i is the code's index in costs, so a skipped code leaves a gap. A code is affordable
    /// when the player's total amount is at least the number of times that code appears in costs.
    /// </summary>
    public void setUnlockMats(List<string> costs)
    {
        clearMatsScrollView();

        // Starts true and can only flip to false, so an empty costs list, or one whose codes are
        // all missing from matsList, still shows the unlock button.
        bool bEnoughRequired = true;

        for (int i = 0; i < costs.Count; i++)
        {
            //Get Mat Details
            var catagories = matsList.instance.list.Where(list => list.code == costs[i]);
            // Codes with no matsList entry are skipped entirely: no row is spawned and
            // affordability is unaffected.
            if (catagories.ToList().Count > 0)
            {
                var currentMat = catagories.ToList()[0];

                //Spawn Button
                thisSpawnedButton = Instantiate(matsButton, matsContent.transform, false);
                thisSpawnedButton.GetComponent<RectTransform>().localPosition = new Vector3(0, (-90 * i), 0);

                //Assign Codename
                thisSpawnedButton.GetComponent<collectibleItems>().code = currentMat.code;

                //Set Button Name
                thisSpawnedButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = currentMat.name;

                //Find MaxMatValues of totalMat
                var findMat = MatsManager.instance.totalMats.Where(totalMats => totalMats.code == currentMat.code);
                // The required amount is how often this code occurs in costs. For costs a, a, b
                // the check for a needs at least 2, so holding 1 hides the unlock button. A code
                // with no totalMats entry counts as unaffordable and shows Amount: 0.
                if(findMat.ToList().Count > 0)
                {
                    //Set Player Amount Text
                    thisSpawnedButton.transform.GetChild(1).GetChild(0).GetComponent<TextMeshProUGUI>().text = "Amount: " + globalFunctions.formatScore(findMat.ToList()[0].amount);

                    //Check Player Amount Is Not Less Than Required Amount
                    if (findMat.ToList()[0].amount < costs.Count(code => code == currentMat.code))
                    {
                        bEnoughRequired = false;
                    }
                }
                else
                {
                    //Set Player Amount Text
                    thisSpawnedButton.transform.GetChild(1).GetChild(0).GetComponent<TextMeshProUGUI>().text = "Amount: 0";

                    //Check Player Amount Is Not Less Than Required Amount
                    bEnoughRequired = false;
                }

                //Set Required Amount Text
                thisSpawnedButton.transform.GetChild(1).GetChild(1).GetComponent<TextMeshProUGUI>().text = "Price: " + globalFunctions.formatScore(currentMat.cost);
                // The Price label shows the material's cost field, while the affordability check
                // above counts occurrences in costs. The click listener below captures currentMat,
                // which is declared inside the loop body, so each row opens the detail for its own
                // code.
                thisSpawnedButton.transform.GetChild(2).GetComponent<Image>().sprite = currentMat.image;

                //Add Listener To Open Collectible Detail
                thisSpawnedButton.GetComponent<Button>().onClick.AddListener(delegate { openCollectibleDetail(currentMat.code); });
            }
        }

        //Enough Required Determines Showing Unclock Button Or Not Enough Materials Text
        if (bEnoughRequired)
        {
            unlockButton.SetActive(true);

            // The listener is added once. After unlocking it rebuilds the whole overlay, which
            // preselects the next entry with selectable false and redraws its costs.
            if (!bClickEventsSet)
            {
                unlockButton.GetComponent<Button>().onClick.AddListener(delegate { unlockItem(); initUnlockLoadoutOverlay(); });
                bClickEventsSet = true;
            }

            unlockText.SetActive(false);
        }
        else
        {
            unlockButton.SetActive(false);
            unlockText.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the detail view for one material code, hides this overlay and points the detail's back
    /// button at it. When this overlay is re-enabled, OnEnable redraws the material rows.
    /// </summary>
    public void openCollectibleDetail(string code = "")
    {
        collectibleDetail.GetComponent<collectibleDetail>().code = code;

        //Show Object
        gameObject.SetActive(false);
        collectibleDetail.SetActive(true);
        //Change Back Button Overlay
        collectibleDetailBack.GetComponent<buttons>().showObject = gameObject;
    }

    private void clearMatsScrollView()
    {
        foreach (Transform child in matsContent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Unlocks the entry selectedItem refers to by marking it selectable. It then takes one unit of
    /// material for each entry in its costs, so duplicated codes are charged once per duplicate,
    /// matching the count used by setUnlockMats. For costs a, a, b the player loses 2 of a and 1 of
    /// b. An unmatched type leaves unlockCosts empty, so nothing is charged, but the loadout is
    /// still saved.
    /// </summary>
    private void unlockItem()
    {
        // value is the index the row was built with in initUnlockLoadoutOverlay, so it indexes the
        // same manager array.
        int itemOption = selectedItem.GetComponent<menuItems>().value;

        //Store Unlock Costs
        List<string> unlockCosts = new List<string>();

        //Check Which Item The Player Is Unlocking
        switch (selectedItem.GetComponent<menuItems>().type)
        {
            //Active Item Types
            case "activeItem":
                activeItemsManager.instance.activeItems[itemOption].selectable = true;
                unlockCosts = activeItemsManager.instance.activeItems[itemOption].costs;
                break;

            //Starting Classes
            case "class":
                startStatsManager.instance.startClass[itemOption].selectable = true;
                unlockCosts = startStatsManager.instance.startClass[itemOption].costs;
                break;

            //Gloves Types
            case "gloves":
                startStatsManager.instance.gloves[itemOption].selectable = true;
                unlockCosts = startStatsManager.instance.gloves[itemOption].costs;
                break;

            //Footwear Types
            case "boots":
                startStatsManager.instance.boots[itemOption].selectable = true;
                unlockCosts = startStatsManager.instance.boots[itemOption].costs;
                break;

            //Equipment Types
            case "equipment":
                startStatsManager.instance.equipment[itemOption].selectable = true;
                unlockCosts = startStatsManager.instance.equipment[itemOption].costs;
                break;

            //Weapon Types
            case "weapon":
                weaponManager.instance.weapons[itemOption].selectable = true;
                unlockCosts = weaponManager.instance.weapons[itemOption].costs;
                break;
        }

        //Remove Required Materials from MatsCollected Struct
        for (int i = 0; i < unlockCosts.Count; i++)
        {
            //Get Mat Details From Cost Code
            var catagories = matsList.instance.list.Where(list => list.code == unlockCosts[i]);
            // Cost codes missing from matsList are skipped and charge nothing.
            if (catagories.ToList().Count > 0)
            {
                var currentMat = catagories.ToList()[0];

                //Find MaxMatValues of totalMat
                var findMat = MatsManager.instance.totalMats.Find(totalMats => totalMats.code == currentMat.code);

                //Decrement by 1 each
                findMat.amount--;
            }
        }

        //Save
        myGameManager.SaveLoadout();
    }
    /// <summary>
    /// Runs on each activation, including the toggle in initUnlockLoadoutOverlay and the return
    /// from the collectible detail. It refreshes held amounts and the unlock button from curCosts,
    /// which this class assigns only in initUnlockLoadoutOverlay.
    /// </summary>
    private void OnEnable()
    {
        if (curCosts.Count > 0)
        {
            setUnlockMats(curCosts);
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
