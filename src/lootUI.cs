/*
 * Fills each loot button with a random reward and tells that button's closeLootUI what it holds.
 * loadLoot rolls a rarity for each button, using thresholds scaled by the luck stat. It then picks
 * an item, weapon or active item from the matching manager and writes the name, info and a stat
 * preview into the button's first three text children. Start registers this panel with the game
 * manager and hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class lootUI : MonoBehaviour
{
    public GameObject[] buttons;
    public gameManager myGameManager;
    int epic;
    int rare;
    int special;
    int rngValue;
    string lootValue;
    Items item;
    Weapons weapon;
    Weapons[] mWeapon;
    int weaponIndex;
    ActiveItems activeItem;
    ActiveItems[] mActiveItems;
    int activeItemIndex;
    string infoText;
    float prevStat;

    public void loadLoot()
    {
        // These are cumulative thresholds for a roll of 0 to 99. At luck 0 they are 10, 25 and 50,
        // giving epic 10%, rare 15%, special 25% and common 50%; luck 0.2 raises them to 12, 30
        // and 60.
        epic = (int)Mathf.Round(10 * (1 + stats.instance.getStat("luck")));
        rare = (int)Mathf.Round(25 * (1 + stats.instance.getStat("luck")));
        special = (int)Mathf.Round(50 * (1 + stats.instance.getStat("luck")));

        foreach (GameObject btn in buttons)
        {
            // Reset for each button so a pick from an earlier button does not carry over; -1 means
            // no weapon or active item.
            item = null;
            weapon = null;
            weaponIndex = -1;
            activeItem = null;
            activeItemIndex = -1;
            infoText = "";
            prevStat = 0;

            rngValue = UnityEngine.Random.Range(0, 100);

            if (rngValue < epic)
            {
                // The outline colour shows the rarity.
                btn.GetComponent<Outline>().effectColor = new Color(0.46f, 0.22f, 0.57f);

                // An epic roll splits evenly between an active item and a weapon; other rarities
                // give a regular item.
                if(UnityEngine.Random.Range(0, 2) == 1)
                {
                    mActiveItems = activeItemsManager.instance.activeItems;
                    activeItemIndex = UnityEngine.Random.Range(0, mActiveItems.Length);
                    activeItem = mActiveItems[activeItemIndex];
                }
                else
                {
                    mWeapon = weaponManager.instance.weapons;
                    weaponIndex = UnityEngine.Random.Range(0, mWeapon.Length);
                    weapon = mWeapon[weaponIndex];
                }
                
            }
            else if (rngValue < rare)
            {
                btn.GetComponent<Outline>().effectColor = new Color(0.22f, 0.26f, 0.57f);
                item = itemManager.instance.rareItems[UnityEngine.Random.Range(0, itemManager.instance.rareItems.Length)];
            }
            else if (rngValue < special)
            {
                btn.GetComponent<Outline>().effectColor = new Color(0.22f, 0.57f, 0.26f);
                item = itemManager.instance.specialItems[UnityEngine.Random.Range(0, itemManager.instance.specialItems.Length)];
            }
            else
            {
                btn.GetComponent<Outline>().effectColor = new Color(0.91f, 0.91f, 0.91f);
                item = itemManager.instance.commonItems[UnityEngine.Random.Range(0, itemManager.instance.commonItems.Length)];
            }


            if (item != null)
            {
                btn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = item.name;
                btn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = item.info;

                foreach(ItemStats thisItemStat in item.thisItemStats)
                {
                    if(infoText != "")
                    {
                        infoText = infoText + " | ";
                    }
                    prevStat = stats.instance.getStat(thisItemStat.stat);
                    // Each stat shows its current value and its value after pickup, rounded to 3
                    // places, as in "stat: 1 -> 1.2", joined by " | ".
                    infoText = infoText + thisItemStat.stat + ": " + Math.Round(prevStat, 3) + " -> " + Math.Round(prevStat + thisItemStat.value, 3);
                }

                btn.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = infoText;

            }

            if (weapon != null)
            {
                btn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = weapon.name;
                btn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = weapon.info;
                // Damage adds the stat for the weapon's damage type (pyro, laser, otherwise
                // bullet) and then multiplies by that type's boost. Fire rate is divided by the
                // fireRate stat and ammo is multiplied by the ammo stat.
                if (weapon.damageType == "pyro")
                {
                    btn.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "Damage: " + ((weapon.damage + stats.instance.getStat("pyroDmg")) * stats.instance.getStat("pyroDmgBoost")).ToString("F0") + " | Fire rate: " + (weapon.fireRate / stats.instance.getStat("fireRate")).ToString("F2") + "/s" + " | Shot amount: " + weapon.shotAmount + " | Ammo : " + (weapon.maxAmmo * stats.instance.getStat("ammo")).ToString("F0");
                }
                else if (weapon.damageType == "laser")
                {
                    btn.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "Damage: " + ((weapon.damage + stats.instance.getStat("laserDmg")) * stats.instance.getStat("laserDmgBoost")).ToString("F0") + " | Fire rate: " + (weapon.fireRate / stats.instance.getStat("fireRate")).ToString("F2") + "/s" + " | Shot amount: " + weapon.shotAmount + " | Ammo : " + (weapon.maxAmmo * stats.instance.getStat("ammo")).ToString("F0");
                }
                else
                {
                    btn.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "Damage: " + ((weapon.damage + stats.instance.getStat("bulletDmg")) * stats.instance.getStat("bulletDmgBoost")).ToString("F0") + " | Fire rate: " + (weapon.fireRate / stats.instance.getStat("fireRate")).ToString("F2") + "/s" + " | Shot amount: " + weapon.shotAmount + " | Ammo : " + (weapon.maxAmmo * stats.instance.getStat("ammo")).ToString("F0");
                }
            }

            if (activeItem != null)
            {
                btn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = activeItem.name;
                btn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = activeItem.info;
                btn.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "Active Item";
            }

            // Only one of the three holds a pick; the others stay null or -1.
            btn.GetComponent<closeLootUI>().selectedItem = item;
            btn.GetComponent<closeLootUI>().selectedWeapon = weaponIndex;
            btn.GetComponent<closeLootUI>().selectedActiveItem = activeItemIndex;

        }
    }

    void Start()
    {
        myGameManager.lootUI = gameObject;
        // The scale is set to 1 before the panel hides itself.
        gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        gameObject.SetActive(false);
    }
}
