/*
 * Absorbs damage for an enemy through its health component, then comes back to full health after
 * refreshTime seconds with no hits. Hits are scaled by the player's selected weapon type and the
 * "shieldBreak" stat, and each hit restarts the refresh timer. Update flashes the colour on each
 * hit. It shrinks the shield to nothing when health reaches zero, and grows it back when it
 * refreshes.
 */
using UnityEngine;

public class enemyShield : MonoBehaviour
{
    public gameManager myGameManager;
    public float maxShieldHealth = 100f;
    public float refreshTime = 5f;

    private float shieldHealth;
    /// <summary>
    /// Weapon-type factors: pyro 0.25, laser 0.5, and any other type 0.75.
    /// </summary>
    private float dmgTypeMultiplicatorBullet = .75f;
    private float dmgTypeMultiplicatorPyro = .25f;
    private float dmgTypeMultiplicatorLaser = .5f;
    private float dmgTypeMultiplicator;
    private float refreshTimer = 0f;

    private SpriteRenderer spriteRenderer;
    private bool bDamaged = false;
    private float colorTimer = 0f;
    private float colorTimerMax = .15f;

    private bool bDestroyed = false;
    private bool bRefreshed = true;
    private float animTimer = 0f;
    /// <summary>
    /// scaleVal starts at 0 and bRefreshed starts true, so the shield grows in over the first half
    /// second.
    /// </summary>
    private float scaleVal = 0f;

    public float getShieldHealth() 
    {  return shieldHealth; }
    public float damageShield(float damage)
    {
        //choose the weapon types damage multiplicator
        switch(weaponManager.instance.weapons[myGameManager.selectedWeapon].damageType)
        {
            case "pyro":
                dmgTypeMultiplicator = dmgTypeMultiplicatorPyro;
                break;
            case "laser":
                dmgTypeMultiplicator = dmgTypeMultiplicatorLaser;
                break;
            default:
                dmgTypeMultiplicator = dmgTypeMultiplicatorBullet;
                break;
        }

        //set colors
        bDamaged = true;
        colorTimer = 0f;
        // Clearing bRefreshed lets the refresh check below fire again after refreshTime with no
        // further hits.
        bRefreshed = false;

        //reduce shield
        shieldHealth -= (damage * dmgTypeMultiplicator * (1f + stats.instance.getStat("shieldBreak")));

        //set to 0 if negetive
        if (shieldHealth < 0) { shieldHealth = 0f; }

        //set refreshTimer to 0
        refreshTimer = 0f;

        // Health loss is damage × factor × (1 + shieldBreak). Example: 40 laser damage with
        // shieldBreak 0 removes 20.
        return shieldHealth;
    }

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        shieldHealth = maxShieldHealth;
    }

    // Update is called once per frame
    void Update()
    {
        //color
        if (spriteRenderer)
        {
            // A hit shows the brighter blue for about 0.15 s, then the shield returns to its
            // normal tint.
            if (bDamaged)
            {
                spriteRenderer.color = new Color(0.2f, 0.65f, 1f, .1f);
                if (colorTimer < colorTimerMax)
                {
                    colorTimer += Time.deltaTime;
                }
                else
                {
                    colorTimer = 0f;
                    bDamaged = false;
                }
            }
            else
            {
                spriteRenderer.color = new Color(0f, 0.58f, 1f, .1f);
            }
        }

        //check if shield is broken
        if (shieldHealth<=0f && !bDestroyed)
        {
            // Restarting animTimer plays the shrink animation once, from the moment the shield
            // breaks.
            bDestroyed = true;
            animTimer = 0f;
        }

        //check if shield can be refreshed
        if (refreshTimer >= refreshTime && !bRefreshed)
        {
            bRefreshed = true;
            // Only a broken shield grows back from nothing; one that was only hit stays full size.
            if (bDestroyed) { animTimer = 0f; }
            bDestroyed = false;
            // Refreshing always restores full health, whether the shield was broken or only
            // damaged.
            shieldHealth = maxShieldHealth;
        }

        //destroyed-animation (flickering)
        if (bDestroyed)
        {
            if (animTimer < .5f)
            {
                // The shield shrinks from scale 1 to 0 over 0.5 s, then stays at 0 until it
                // refreshes. While it is neither broken nor refreshed, scaleVal keeps its last
                // value.
                scaleVal = globalFunctions.EaseInQuart(1f, 0f, animTimer / .5f);
            }
            else
            {
                scaleVal = 0f;
            }
        }

        //refreshed-animation (flickering)
        if (bRefreshed)
        {
            if (animTimer < .5f)
            {
                scaleVal = globalFunctions.EaseInQuart(0f, 1f, animTimer / .5f);
            }
            else
            {
                scaleVal = 1f;
            }
        }

        // The scale is written every frame, and both timers keep counting every frame.
        transform.localScale = new Vector3(scaleVal, scaleVal, 1f);
        refreshTimer += Time.deltaTime;
        animTimer += Time.deltaTime;
    }
}
