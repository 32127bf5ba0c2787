using UnityEngine;
using TMPro;

/// <summary>
/// Lists every option of the current category for choosing: options not yet unlocked are disabled,
/// the current choice is marked selected and focused, and the details text shows that choice.
/// </summary>
public class loadoutOverlay : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject title;
    public GameObject listScrollRect;
    public GameObject listContent;
    public GameObject listButton;
    public GameObject detailText;
    public string category;
    private GameObject selectedItem;
    private int count;

    //**************************
    // FUNCTIONS
    //**************************
    public void initLoadOutOverlay()
    {
        clearContentScrollView();

        selectedItem = null;

        switch (category)
        {
            case "activeItem":
                title.GetComponent<TextMeshProUGUI>().text = "Choose Active Item";
                ActiveItems[] activeItems = activeItemsManager.instance.activeItems;
                count = activeItems.Length;
                for (int i = 0; i < count; i++)
                {
                    spawnButton(i, activeItems[i].name, activeItems[i].info, activeItems[i].selectable, myGameManager.selectedActiveItem);
                }
                break;

            case "class":
                title.GetComponent<TextMeshProUGUI>().text = "Choose Class";
                spawnStartStatsButtons(startStatsManager.instance.startClass, myGameManager.selectedClass);
                break;

            case "gloves":
                title.GetComponent<TextMeshProUGUI>().text = "Choose Gloves";
                spawnStartStatsButtons(startStatsManager.instance.gloves, myGameManager.selectedGloves);
                break;

            case "boots":
                title.GetComponent<TextMeshProUGUI>().text = "Choose Boots";
                spawnStartStatsButtons(startStatsManager.instance.boots, myGameManager.selectedBoots);
                break;

            case "equipment":
                title.GetComponent<TextMeshProUGUI>().text = "Choose Equipment";
                spawnStartStatsButtons(startStatsManager.instance.equipment, myGameManager.selectedEquipment);
                break;

            case "weapon":
                title.GetComponent<TextMeshProUGUI>().text = "Choose Weapon";
                Weapons[] weapons = weaponManager.instance.weapons;
                count = weapons.Length;
                for (int i = 0; i < count; i++)
                {
                    spawnButton(i, weapons[i].name, weapons[i].info, weapons[i].selectable, myGameManager.selectedWeapon);
                }
                break;
        }

        GetComponent<setSelectedGameObject>().selectThisGameObject(selectedItem);

        // Scrolls the rebuilt list so that the current choice is in view.
        listScrollRect.GetComponent<ScrollRectAutoScroll>().resetScrollView();

        //Set list rect transform sated size
        listContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, ((90 * count) - 10));

        setText();
    }

    /// <summary>
    /// Writes the current choice of the category: its name and info, then the stat entries of a
    /// class, gloves, boots or equipment, or a weapon's base values.
    /// </summary>
    public void setText()
    {
        switch (category)
        {
            case "activeItem":
                ActiveItems activeItem = activeItemsManager.instance.activeItems[myGameManager.selectedActiveItem];
                detailText.GetComponent<TextMeshProUGUI>().text = activeItem.name + "\n\n" + activeItem.info;
                break;

            case "class":
                setStartStatsText(startStatsManager.instance.startClass[myGameManager.selectedClass]);
                break;

            case "gloves":
                setStartStatsText(startStatsManager.instance.gloves[myGameManager.selectedGloves]);
                break;

            case "boots":
                setStartStatsText(startStatsManager.instance.boots[myGameManager.selectedBoots]);
                break;

            case "equipment":
                setStartStatsText(startStatsManager.instance.equipment[myGameManager.selectedEquipment]);
                break;

            case "weapon":
                Weapons weapon = weaponManager.instance.weapons[myGameManager.selectedWeapon];
                detailText.GetComponent<TextMeshProUGUI>().text = weapon.name + "\n\n" + weapon.info + "\n\n"
                    + "Damage: " + weapon.damage.ToString() + "\n"
                    + "Fire rate: " + weapon.fireRate.ToString() + "s\n"
                    + "Shot amount: " + weapon.shotAmount.ToString() + "\n"
                    + "Accuracy: " + weapon.accuracy.ToString() + "°\n"
                    + "Ammo: " + weapon.maxAmmo.ToString() + "\n"
                    + "Recoil: " + weapon.recoil.ToString() + "\n"
                    + "Reload speed: " + weapon.reloadSpeed.ToString() + "s\n"
                    + "Projectile speed: " + weapon.projectileSpeed.ToString();
                break;
        }
    }

    private void spawnStartStatsButtons(StartStats[] options, int selectedValue)
    {
        count = options.Length;
        for (int i = 0; i < count; i++)
        {
            spawnButton(i, options[i].name, options[i].info, options[i].selectable, selectedValue);
        }
    }

    /// <summary>
    /// One row per option, stacked 90 units apart from the top. The current choice is flagged
    /// selected, which menuItems applies in its Start.
    /// </summary>
    private void spawnButton(int i, string optionName, string optionInfo, bool selectable, int selectedValue)
    {
        GameObject thisSpawnedButton = Instantiate(listButton, listContent.transform, false);
        thisSpawnedButton.GetComponent<RectTransform>().localPosition = new Vector3(0, (-90 * i), 0);
        thisSpawnedButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = optionName;
        thisSpawnedButton.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = optionInfo;
        thisSpawnedButton.GetComponent<menuItems>().disabled = !selectable;
        thisSpawnedButton.GetComponent<menuItems>().type = category;
        thisSpawnedButton.GetComponent<menuItems>().value = i;
        thisSpawnedButton.GetComponent<menuItems>().loadoutOverlay = gameObject;

        if (i == selectedValue)
        {
            thisSpawnedButton.GetComponent<menuItems>().selected = true;
            selectedItem = thisSpawnedButton;
        }
    }

    /// <summary>
    /// Stat entries are added onto the base stats when a run starts, so each shows as a signed
    /// change, e.g. "maxHP: +10".
    /// </summary>
    private void setStartStatsText(StartStats option)
    {
        string text = option.name + "\n\n" + option.info + "\n";
        foreach (StartStatsStats thisStat in option.thisStartStatsStats)
        {
            text += "\n" + thisStat.stat + ": " + (thisStat.value > 0 ? "+" : "") + System.Math.Round(thisStat.value, 3).ToString();
        }
        detailText.GetComponent<TextMeshProUGUI>().text = text;
    }

    private void clearContentScrollView()
    {
        // Destroy is deferred to the end of the frame, so the old rows are still children while
        // this call runs.
        foreach (Transform child in listContent.transform)
        {
            Destroy(child.gameObject);
        }
    }
}
