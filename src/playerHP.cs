/*
 * Tracks the player's current health and redraws a segmented health bar after each change. It also
 * fades a blood overlay after damage. setHP applies damage and healing: it scales damage by armor,
 * caps health at maxHP, and at zero sets the game over and paused flags. Update adds half the
 * healthRegen stat about every half second until game over, and drives the blood fade and the
 * scream timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerHP : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject hpcontainer;
    public GameObject hpbar;
    public GameObject blood;
    private float currentHP;

    private AudioManager audioManager;
    private float regenTimer = 0f;

    private float bloodAlphaTransition;
    private float bloodAlpha = 1f;
    private float bloodTimer;

    private float screamTimer;

    void setUIHP()
    {
        foreach(Transform child in hpcontainer.transform)
        {
            Object.Destroy(child.gameObject);
        }
        // Draws one segment per 10 points of maxHP, rounded up, each placed 30 units right of the
        // previous. Example with maxHP 35 and currentHP 17: i = 0 stays full. At i = 10, 7 points
        // remain, so the 25-wide segment shows 17.5 remaining and 7.5 lost. At i = 20, 32.5 lost
        // is computed and clamped to 25. At i = 30, a 12.5-wide partial segment is shown fully
        // lost.
        for(int i = 0;i<(Mathf.Ceil(stats.instance.getStat("maxHP")/10f)*10);i+=10)
        {
            GameObject barAnz = Instantiate(hpbar, hpcontainer.transform);
            barAnz.transform.localPosition = new Vector3(barAnz.transform.localPosition.x + (3*i), barAnz.transform.localPosition.y, barAnz.transform.localPosition.z);
            Transform barTop = barAnz.transform.GetChild(0);
            Transform barBot = barAnz.transform.GetChild(1);
            // barTop is the lost part of a segment and barBot the remaining part. A full segment
            // only shrinks barTop to zero.
            if(currentHP - i < 0)
            {
                float lostHP = 25f;
                if(stats.instance.getStat("maxHP") - i < 10)
                {
                    lostHP = lostHP * (((stats.instance.getStat("maxHP") - i))*0.1f);
                }
                float segmentWidth = lostHP;
                lostHP = lostHP - (lostHP * (currentHP-i)*0.1f);
                if(lostHP > segmentWidth)
                {
                    lostHP = segmentWidth;
                }
                barTop.GetComponent<RectTransform>().sizeDelta = new Vector2(lostHP,40f);
                barBot.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 40f);
            }
            else if(currentHP - i < 10)
            {
                float lostHP = 25f;
                if(stats.instance.getStat("maxHP") - i < 10)
                {
                    
                    lostHP = lostHP * (((stats.instance.getStat("maxHP") - i))*0.1f);
                }
                barTop.GetComponent<RectTransform>().sizeDelta = new Vector2(lostHP - (lostHP * (currentHP - i) * 0.1f), 40f);
                barTop.localPosition = new Vector3(barTop.localPosition.x + (lostHP * (currentHP - i) * 0.1f), barTop.localPosition.y, barTop.localPosition.z);
                barBot.GetComponent<RectTransform>().sizeDelta = new Vector2(lostHP * (currentHP - i) * 0.1f, 40f);
            } else
            {
                barTop.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 40f);
            }
            // UIColor values other than 0 and 1 keep the prefab's own colors.
            switch (myGameManager.UIColor)
            {
                case 0:
                    barTop.GetComponent<Image>().color = myGameManager.yellow;
                    barBot.GetComponent<Image>().color = myGameManager.yellow;
                    break;
                case 1:
                    barTop.GetComponent<Image>().color = myGameManager.green;
                    barBot.GetComponent<Image>().color = myGameManager.green;
                    break;
            }
        }
    }

    void regen()
    {
        setHP(stats.instance.getStat("healthRegen")/2, true);
    }

    public void setHP(float HP, bool bRegen = false)
    {
        // Only real damage is divided by armor, so −10 at armor 2 becomes −5. Regen passes bRegen,
        // so even a negative regen value is not scaled and shows no blood.
        if(HP < 0 && !bRegen)
        {
            HP = HP / stats.instance.getStat("armor");
            bloodAlphaTransition = bloodAlpha;
            bloodTimer = 0;
            // The scream plays only when the timer is at 0 here, so hits within 0.25 s of the last
            // scream stay silent.
            if (screamTimer > 0.25f)
            {
                screamTimer = 0;
            }
            if (screamTimer == 0)
            {
                audioManager.Play("scream1", 1f);
            }
        }
        currentHP += HP;
        if(currentHP > stats.instance.getStat("maxHP"))
        {
            currentHP = stats.instance.getStat("maxHP");
        }
        if(currentHP <= 0)
        {
            currentHP = 0;
            myGameManager.isGameOver = true;
            myGameManager.isPaused = true;
        }
        setUIHP();
    }

    /// <summary>
    /// Call this after the maxHP stat changes. It only redraws, so a currentHP above a lowered
    /// maximum stays until the next setHP.
    /// </summary>
    public void setMaxHP()
    {
        setUIHP();
    }

    public float getHP()
    {
        return currentHP;
    }

    public float getMaxHP()
    {
        return stats.instance.getStat("maxHP");
    }

    // Start is called before the first frame update
    void Start()
    {
        currentHP = myGameManager.playerHP;
        setUIHP();
        audioManager = AudioManager.instance;
    }

    // Update is called once per frame
    void Update()
    {
        
        // Regen keeps running during pause because this does not check isPaused; it ends with
        // the game.
        if (regenTimer > 0.5f && !myGameManager.isGameOver)
        {
            regenTimer = 0f;
            regen();
        }
        regenTimer += Time.deltaTime;

        // bloodAlphaTransition starts at 0, so the fade runs only after a hit. It then goes from 1
        // to 0 over 0.5 s and stops once it reaches 0.
        if(bloodAlphaTransition > 0)
        {
            bloodAlphaTransition = Mathf.Lerp(bloodAlpha, 0, bloodTimer / 0.5f);
            blood.GetComponent<CanvasGroup>().alpha = bloodAlphaTransition;
        } 
        bloodTimer += Time.deltaTime;
        screamTimer += Time.deltaTime;
    }
}
