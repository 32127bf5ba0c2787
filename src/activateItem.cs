/*
 * Runs the player's equipped active item each frame and drives its charge bar, a value from 0 to 1
 * kept by activeItemBar. Update calls one handler chosen by myGameManager.selectedActiveItem. Most
 * handlers fire only on a full bar, empty it, and refill it over a cooldown scaled by the
 * itemCooldown stat, while sprint drains the bar for as long as the button is held. Rampage and
 * sprint change stats for a time and set bNeedToReset, so newActiveItem can undo the change when
 * the item is swapped. The Item input is read both as a button and as a raw axis, and press and
 * release edges are found by comparing with the axis state from the previous frame.
 */
using System.Transactions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Tilemaps;

public class activateItem : MonoBehaviour
{
    public GameObject activeBar;
    public gameManager myGameManager;

    /// <summary>
    /// True while the item is ready (for sprint, usable); when it turns from false to true, the
    /// ready sound plays once.
    /// </summary>
    private bool barLoaded = true;
    private float barVal = 1;
    private float timer = 0;
    private bool countingDown = false;
    /// <summary>
    /// countingDown from the previous frame, so sprint adds or removes its boost only when it
    /// changes.
    /// </summary>
    private bool bNote = false;
    /// <summary>
    /// Movement bonus applied by sprint, kept so the same amount can be subtracted.
    /// </summary>
    private float speedBoost = 0;
    private bool bNeedToReset = false;
    /// <summary>
    /// Whether the raw Item axis was at 1 in the previous frame; set at the end of Update.
    /// </summary>
    private bool bItemAxisPressed = false;

    public void newActiveItem()
    {
        if (bNeedToReset)
        {
            // The undo is chosen by selectedActiveItem, so it matches the boost only while that
            // field still names the item that applied it.
            switch (myGameManager.selectedActiveItem)
            {
                case 2:
                    stats.instance.setStat("fireRate", -0.2f);
                    stats.instance.setStat("shotAmount", -0.2f);
                    stats.instance.setStat("reloadSpeed", -0.5f);
                    stats.instance.setStat("crit", -0.25f);
                    stats.instance.setStat("gloating", -0.01f);
                    break;
                default:
                    stats.instance.setStat("movementSpeed", -1 * speedBoost);
                    break;
            }
        }

        activeBar.GetComponent<activeItemBar>().setBar(1);
        barLoaded = true;
        countingDown = false;
        barVal = 1;
        bNote = false;
        bNeedToReset = false;
    }

    void firstAidKit()
    {
        if (getItemButtonAxisDown() && activeBar.GetComponent<activeItemBar>().getBar() >= 1)
        {
            activeBar.GetComponent<activeItemBar>().setBar(0);
            barLoaded = false;
            timer = 0;
            AudioManager.instance.Play("heal1", 1.0f);
            // crit is used as a probability; a crit heals 80 instead of 40.
            if (Random.Range(0.0f,1.0f) < stats.instance.getStat("crit"))
            {
                GetComponent<playerHP>().setHP(80, false);
            } else
            {
                GetComponent<playerHP>().setHP(40, false);
            }
            

            Instantiate(activeItemsManager.instance.activeItems[myGameManager.selectedActiveItem].gameObject, transform);
        }

        if (activeBar.GetComponent<activeItemBar>().getBar() < 1)
        {
            // timer / (60 / itemCooldown) fills the bar in 60 s at itemCooldown 1 and in 40 s at
            // 1.5.
            activeBar.GetComponent<activeItemBar>().setBar(timer / (60 * (1 / stats.instance.getStat("itemCooldown"))));
            timer += Time.deltaTime;
        }

        if (activeBar.GetComponent<activeItemBar>().getBar() >= 1 && !barLoaded)
        {
            AudioManager.instance.Play("button1", 1.0f);
            barLoaded = true;
        }
    }

    void impactGranade()
    {
        if (getItemButtonAxisDown() && activeBar.GetComponent<activeItemBar>().getBar() >= 1)
        {
            activeBar.GetComponent<activeItemBar>().setBar(0);
            barLoaded = false;
            timer = 0;

            // The grenade spawns at the player without a parent, and its x component is flipped
            // when the player faces left.
            GameObject gObject = Instantiate(activeItemsManager.instance.activeItems[myGameManager.selectedActiveItem].gameObject, transform.position, transform.rotation);
            if (!GetComponent<playerdirection>().bRight)
            {
                gObject.GetComponent<granade>().position.x *= -1;
            }
        }

        if (activeBar.GetComponent<activeItemBar>().getBar() < 1)
        {
            activeBar.GetComponent<activeItemBar>().setBar(timer / (10 * (1 / stats.instance.getStat("itemCooldown"))));
            timer += Time.deltaTime;
        }

        if (activeBar.GetComponent<activeItemBar>().getBar() >= 1 && !barLoaded)
        {
            AudioManager.instance.Play("button1", 1.0f);
            barLoaded = true;
        }
    }

    void additionalScore()
    {
        if (getItemButtonAxisDown() && activeBar.GetComponent<activeItemBar>().getBar() >= 1)
        {
            activeBar.GetComponent<activeItemBar>().setBar(0);
            barLoaded = false;
            timer = 0;

            myGameManager.score += (int)Mathf.Round(5000 * stats.instance.getStat("scoreGain"));

            AudioManager.instance.Play("heal1", 1.0f);

            Instantiate(activeItemsManager.instance.activeItems[myGameManager.selectedActiveItem].gameObject, transform);
        }

        if (activeBar.GetComponent<activeItemBar>().getBar() < 1)
        {
            activeBar.GetComponent<activeItemBar>().setBar(timer / (30 * (1 / stats.instance.getStat("itemCooldown"))));
            timer += Time.deltaTime;
        }

        if (activeBar.GetComponent<activeItemBar>().getBar() >= 1 && !barLoaded)
        {
            AudioManager.instance.Play("button1", 1.0f);
            barLoaded = true;
        }
    }

    void rampage()
    {
        // Fires on barLoaded rather than a full bar, because the bar also shows the time left on
        // the effect.
        if (getItemButtonAxisDown() && barLoaded)
        {
            barLoaded = false;
            countingDown = true;
            timer = 0;
            
            AudioManager.instance.Play("heal1", 1.0f);

            Instantiate(activeItemsManager.instance.activeItems[myGameManager.selectedActiveItem].gameObject, transform);

            stats.instance.setStat("fireRate", 0.2f);
            stats.instance.setStat("shotAmount", 0.2f);
            stats.instance.setStat("reloadSpeed", 0.5f);
            stats.instance.setStat("crit", 0.25f);
            stats.instance.setStat("gloating", 0.01f);

            bNeedToReset = true;
        }

        if (!barLoaded)
        {
            if (countingDown)
            {
                // For 10 s the bar drains to show the time left. After that the bonuses are
                // removed with the same values negated, and the bar recharges over the usual
                // scaled 60 s.
                activeBar.GetComponent<activeItemBar>().setBar(1 - timer/10);

                if (timer > 10)
                {
                    countingDown = false;
                    timer = 0;

                    activeBar.GetComponent<activeItemBar>().setBar(0);

                    stats.instance.setStat("fireRate", -0.2f);
                    stats.instance.setStat("shotAmount", -0.2f);
                    stats.instance.setStat("reloadSpeed", -0.5f);
                    stats.instance.setStat("crit", -0.25f);
                    stats.instance.setStat("gloating", -0.01f);

                    bNeedToReset = false;
                }
            }
            else
            {
                activeBar.GetComponent<activeItemBar>().setBar(timer / (60 * (1 / stats.instance.getStat("itemCooldown"))));
            }
            timer += Time.deltaTime;
        }

        // The countingDown check keeps the ready sound silent while the effect runs with the bar
        // near 1.
        if (activeBar.GetComponent<activeItemBar>().getBar() >= 1 && !barLoaded && !countingDown)
        {
            AudioManager.instance.Play("button1", 1.0f);
            barLoaded = true;
        }
    }

    void sprint()
    {
        // Each press or release restarts the timer from the current bar value, so draining and
        // refilling are measured from that point.
        if (getItemButtonAxisDown() || getItemButtonAxisUp())
        {
            timer = 0;
            barVal = activeBar.GetComponent<activeItemBar>().getBar();
        }
        if (getItemButtonAxisDown())
        {
            // The bonus is 40% of movementSpeed at the moment of the press; 5 gives 2.
            speedBoost = stats.instance.getStat("movementSpeed") * 0.40f;
        }
        if(getItemButtonAxisUp())
        {
            barLoaded = true;
        }

        countingDown = getItemButtonAxis();

        if (activeBar.GetComponent<activeItemBar>().getBar() <= 0 || !barLoaded) { countingDown = false; }

        if (countingDown)
        {
            // At itemCooldown 1 a full bar empties after 3 s of holding; a higher stat makes it
            // last longer.
            float val = barVal - (timer / (3 * stats.instance.getStat("itemCooldown")));
            if (val < 0) { val = 0; }

            if (bNote != countingDown)
            {
                stats.instance.setStat("movementSpeed", speedBoost);
                bNeedToReset = true;
            }

            activeBar.GetComponent<activeItemBar>().setBar(val);
        }
        else
        {
            // Refills at 1/8 per second, from empty to full in 8 s, clamped at 1.
            float val = barVal + (timer / 8);
            if (val > 1) { val = 1; }

            if (bNote != countingDown)
            {
                stats.instance.setStat("movementSpeed", -1 * speedBoost);
                bNeedToReset = false;
            }

            activeBar.GetComponent<activeItemBar>().setBar(val);
        }
        timer += Time.deltaTime;
        bNote = countingDown;

        // An empty bar clears barLoaded, which blocks sprinting until the button is released, and
        // restarts the refill from 0.
        if (activeBar.GetComponent<activeItemBar>().getBar() <= 0 && barLoaded)
        {
            AudioManager.instance.Play("button1", 1.0f);
            barLoaded = false;
            barVal = 0;
            timer = 0;
        }
    }

    bool getItemButtonAxis()
    {
        if (Input.GetAxisRaw("Item") == 1 || Input.GetButton("Item"))
        {
            return true;
        }
        return false;
    }

    bool getItemButtonAxisDown()
    {
        // The raw axis has no down event, so a press means the axis is at 1 now but was not in the
        // previous frame.
        if ((!bItemAxisPressed && Input.GetAxisRaw("Item") == 1) || Input.GetButtonDown("Item"))
        {
            return true;
        }
        return false;
    }

    bool getItemButtonAxisUp()
    {
        if ((bItemAxisPressed && Input.GetAxisRaw("Item") < 1) || Input.GetButtonUp("Item"))
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        // While the game is paused or over, no handler runs, so timers and bars stop.
        if (myGameManager.isPaused || myGameManager.isGameOver) { return; }
        switch(myGameManager.selectedActiveItem)
        {
            case 4: //firstaid
                firstAidKit();
                break;
            case 3: //impactGranade
                impactGranade();
                break;
            case 2: //rampage
                rampage();
                break;
            case 1: //additionalScore
                additionalScore();
                break;
            default: //sprint
                sprint();
                break;

        }

        // Stored after the handler has run, so the down and up checks compare against the previous
        // frame.
        if (Input.GetAxisRaw("Item") == 1)
        {
            bItemAxisPressed = true;
        }
        else
        {
            bItemAxisPressed = false;
        }
    }
}
