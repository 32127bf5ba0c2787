/*
 * Drives one entry of a loadout or unlock menu: it paints its own Image and child texts for each
 * state and turns a choice into game data. The looks are white background with black text when
 * chosen, gray background with white text on hover or focus, black with white text when idle, and
 * black with gray text when disabled. While disabled is set, every event handler and both select
 * methods do nothing. Choosing an entry deselects its enabled siblings, stores value in a
 * gameManager field or passes its cost list to an unlockLoadout panel, and marks it to regain
 * focus whenever it is enabled again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class menuItems : MonoBehaviour,
    IPointerEnterHandler,
    IPointerExitHandler,
    ISelectHandler,
    IDeselectHandler,
    ISubmitHandler
{
    public gameManager myGameManager;
    public bool selected;
    public bool disabled;
    //Color variables
    Color white = Color.white;
    /// <summary>
    /// Dark gray used both as the hover and focus background and as the text colour of disabled
    /// entries.
    /// </summary>
    Color gray = new Color(0.13f, 0.13f, 0.13f, 1.0f);
    Color black = Color.black;
    /// <summary>
    /// Index into the selection field or cost table picked by type.
    /// </summary>
    public int value;
    /// <summary>
    /// Must equal one of the six case labels; any other string changes no gameManager field and
    /// sends an empty cost list.
    /// </summary>
    public string type;
    public GameObject loadoutOverlay;
    public GameObject unlockLoadout;

    public bool initSelectedItem;

    private AudioManager audioManager;

    public void OnSubmit(BaseEventData eventData)
    {
        // Logic for submit action
        if(!disabled){
            GetComponent<Image>().color = white;

            TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
            foreach (TextMeshProUGUI child in childrenText)
            {
                child.color = black;
            }
        }
    }

    public void OnSelect(BaseEventData eventData)
    {       
        // Logic for when the object is selected
        if(!disabled){
            GetComponent<Image>().color = gray;

            TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
            foreach (TextMeshProUGUI child in childrenText)
            {
                child.color = white;
            }
        }
    }
    /// <summary>
    /// Restores the chosen or idle look according to selected, so a chosen entry keeps its
    /// highlight after focus moves on.
    /// </summary>
    public void OnDeselect(BaseEventData eventData)
    {
        // Logic for when the object is deselected
        if(!disabled){
            if (!selected){
                GetComponent<Image>().color = black;

                TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
                foreach (TextMeshProUGUI child in childrenText)
                {
                    child.color = white;
                }
            }
            else{
                GetComponent<Image>().color = white;

                TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
                foreach (TextMeshProUGUI child in childrenText)
                {
                    child.color = black;
                }
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Logic for when the pointer enters the object
        if(!disabled){
            GetComponent<Image>().color = gray;

            TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
            foreach (TextMeshProUGUI child in childrenText)
            {
                child.color = white;
            }

            audioManager.Play("button-hover1",1.0f);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Logic for when the pointer exits the object
        if(!disabled){
            if (!selected){
                GetComponent<Image>().color = black;

                TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
                foreach (TextMeshProUGUI child in childrenText)
                {
                    child.color = white;
                }
            }
            else{
                GetComponent<Image>().color = white;

                TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
                foreach (TextMeshProUGUI child in childrenText)
                {
                    child.color = black;
                }
            }
        }
    }

    public void selectThisItem()
    {
        if(!disabled){
            if(audioManager != null) audioManager.Play("button1",1.0f);
            setSelected(true);
            // Each case writes value into the matching gameManager selection field.
            switch (type)
            {
                case "activeItem":
                    myGameManager.selectedActiveItem = value;
                    break;
                case "class":
                    myGameManager.selectedClass = value;
                    break;
                case "gloves":
                    myGameManager.selectedGloves = value;
                    break;
                case "boots":
                    myGameManager.selectedBoots = value;
                    break;
                case "equipment":
                    myGameManager.selectedEquipment = value;
                    break;
                case "weapon":
                    myGameManager.selectedWeapon = value;
                    break;
            }

            // Runs after the field is written so the overlay text shows the new choice.
            if(loadoutOverlay != null) loadoutOverlay.GetComponent<loadoutOverlay>().setText();
        }
    }

    public void selectThisUnlockLoadout()
    {
        if(!disabled){
            if(audioManager != null) audioManager.Play("button1",1.0f);
            setSelected(true);

            // Starts empty so an unmatched type still hands the panel a valid list.
            List<string> itemCosts = new List<string>();

            switch (type)
            {
                case "activeItem":
                    itemCosts = activeItemsManager.instance.activeItems[value].costs;
                    break;
                case "class":
                    itemCosts = startStatsManager.instance.startClass[value].costs;
                    break;
                case "gloves":
                    itemCosts = startStatsManager.instance.gloves[value].costs;
                    break;
                case "boots":
                    itemCosts = startStatsManager.instance.boots[value].costs;
                    break;
                case "equipment":
                    itemCosts = startStatsManager.instance.equipment[value].costs;
                    break;
                case "weapon":
                    itemCosts = weaponManager.instance.weapons[value].costs;
                    break;
            }

            if(unlockLoadout != null){
                // selectedItem and curCosts are set before setUnlockMats runs.
                unlockLoadout.GetComponent<unlockLoadout>().selectedItem = gameObject;
                unlockLoadout.GetComponent<unlockLoadout>().curCosts = itemCosts;
                unlockLoadout.GetComponent<unlockLoadout>().setUnlockMats(itemCosts);
            }
        }
    }

    /// <summary>
    /// With true, every sibling under the same parent is set to false first, keeping one chosen
    /// entry per group; disabled siblings are skipped so their disabled look is kept. Every sibling
    /// needs a menuItems component. The false call on a sibling does not loop again, since only the
    /// true branch walks the siblings.
    /// </summary>
    public void setSelected(bool state)
    {   
        if(state == true){
            foreach (Transform child in transform.parent)
            {
                if(child != transform && child.GetComponent<menuItems>().disabled == false){
                    child.GetComponent<menuItems>().setSelected(false);
                    // Only the chosen entry takes the focus when the menu is enabled again.
                    child.GetComponent<menuItems>().initSelectedItem = false;
                } 
            }
        }

        selected = state;
        
        if(state == true){
            GetComponent<Image>().color = white;

            TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
            foreach (TextMeshProUGUI child in childrenText)
            {
                child.color = black;
            }
            // Marks this entry as the one OnEnable gives focus to.
            initSelectedItem = true;
        }
        else{
            GetComponent<Image>().color = black;

            TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
            foreach (TextMeshProUGUI child in childrenText)
            {
                child.color = white;
            }
        }
    }

    public void setDisabled(bool state)
    {
        disabled = state;
        // Passing false only clears the flag; the colours stay until another handler repaints the
        // entry.
        if(state == true){
            GetComponent<Image>().color = black;

            TextMeshProUGUI[] childrenText = transform.GetComponentsInChildren<TextMeshProUGUI>();
            foreach (TextMeshProUGUI child in childrenText)
            {
                child.color = gray;
            }
        }
    }

    private void OnEnable()
    {
        if(initSelectedItem){
        // Clearing first makes the EventSystem send select events even if this object was already
        // the current selection, so OnSelect repaints it.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(gameObject);      
        }
    }

    private void Start()
    {  
        audioManager = AudioManager.instance;

        // An entry marked selected in the Inspector fills the unlock panel and deselects its
        // siblings at start; if disabled is also set, selectThisUnlockLoadout returns at once.
        if(selected){
            selectThisUnlockLoadout();     
        }
        if(disabled){
            setDisabled(true);
        }    
    }
}
