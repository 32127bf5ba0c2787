/*
 * Applies the loot choice and closes the loot screen. The chosen item's stats go to the shared
 * stats instance. A chosen weapon or active-item index goes to the game manager, and the player's
 * matching component reloads it. The game then unpauses and the loot UI hides. Calls within 0.3 s
 * of the object being enabled are ignored.
 */
using UnityEngine;

public class closeLootUI : MonoBehaviour
{
    public Items selectedItem;
    public gameManager myGameManager;
    public int selectedWeapon = -1;
    public int selectedActiveItem = -1;
    private float timerCounter;

    public void close()
    {
        if (timerCounter < 0.3f)
        {
            return;
        }
        if (selectedItem != null)
        {
            foreach (ItemStats itemStat in selectedItem.thisItemStats)
            {
                stats.instance.setStat(itemStat.stat, itemStat.value);
            }
        }
        if (selectedWeapon > -1)
        {
            myGameManager.selectedWeapon = selectedWeapon;
            GameObject.FindWithTag("Player").GetComponent<shoot>().newWeapon();
        }
        if (selectedActiveItem > -1)
        {
            GameObject.FindWithTag("Player").GetComponent<activateItem>().newActiveItem();
            myGameManager.selectedActiveItem = selectedActiveItem;
        }
        myGameManager.isPaused = false;
        myGameManager.isLooting = false;
        myGameManager.toggleLootUI(false);
    }

    private void OnEnable()
    {
        timerCounter = 0;
    }

    void Update()
    {
        // Uses unscaled time, so the 0.3 s guard still runs out if a pause lowers Time.timeScale.
        timerCounter += Time.unscaledDeltaTime;
    }
}
