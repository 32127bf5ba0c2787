using UnityEngine;
using TMPro;

/// <summary>
/// Shows the current loadout: each category button's label (its first child) gets the name of the
/// option chosen for that category.
/// </summary>
public class loadoutMenu : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject weaponButton;
    public GameObject activeItemButton;
    public GameObject classButton;
    public GameObject glovesButton;
    public GameObject bootsButton;
    public GameObject equipmentButton;

    public void setButtonText()
    {
        weaponButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = weaponManager.instance.weapons[myGameManager.selectedWeapon].name;
        activeItemButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = activeItemsManager.instance.activeItems[myGameManager.selectedActiveItem].name;
        classButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.startClass[myGameManager.selectedClass].name;
        glovesButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.gloves[myGameManager.selectedGloves].name;
        bootsButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.boots[myGameManager.selectedBoots].name;
        equipmentButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = startStatsManager.instance.equipment[myGameManager.selectedEquipment].name;
    }
}
