/*
 * Holds an enemy's health and handles hits, heals, death effects and the brief colour flash.
 * Damage passes first through an optional shield, and then is either forwarded to a main enemy or
 * taken from this object's own health. It also gives the player lifesteal and updates a health
 * icon. At zero health the enemy adds score, explodes with its child enemies, plays a sound scaled
 * by distance, drops loot and is destroyed after a short delay. Start must run first, because it
 * sets curHealth, the explosion area and the list of renderers that Update tints.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyHP : MonoBehaviour
{
    public float health = 100f;
    public float curHealth;
    public int score = 100;

    public Sprite[] healthIcons = new Sprite[4];
    public GameObject healthObject;
    public GameObject enemyObject;
    public GameObject explosion;
    public GameObject destroyedObject;

    public bool bIndestructable = false;

    /// <summary>
    /// Must be assigned for death, heal sound and score handling to work.
    /// </summary>
    public gameManager myGameManager;

    /// <summary>
    /// When set, this object acts as a part of the main enemy: damage that gets past the shield
    /// goes into the main enemy's health, not this object's.
    /// </summary>
    public GameObject mainEnemy;
    public GameObject[] childEnemies;
    public GameObject shield;

    /// <summary>
    /// Guards the death block so score, kill count and loot are granted only once, even if more
    /// hits arrive during the 0.25 s destroy delay.
    /// </summary>
    private bool bDestroyed = false;
    private bool bDamaged = false;
    private bool bHealed = false;
    private float colorTimer = 0f;
    private float colorTimerMax = .15f;
    private Vector3 explosionPositionRnd;
    /// <summary>
    /// Half the sprite's scaled width and height, filled in Start and used as the random spread of
    /// explosions.
    /// </summary>
    private Vector2 gameObjectSize;
    private AudioManager audioManager;
    private float audiovolume;


    /// <summary>
    /// Every non-Ground sprite on this enemy and its child enemies, tinted together when it is hit
    /// or healed.
    /// </summary>
    private List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();
    private Color colorDamaged = new Color(1f, .7f, .7f, 1f);
    private Color colorHealed = new Color(0f, 1f, 0f, 1f);

    public float damageEnemy(float damage)
    {
        if (bIndestructable) return curHealth;

        //save damage to shield
        if (shield && shield.GetComponent<enemyShield>())
        {
            // If the shield has at least the incoming damage, it takes all of it and the enemy's
            // health is untouched. Note that damageShield scales the amount by weapon type, so the
            // shield may lose less than this damage.
            if (shield.GetComponent<enemyShield>().getShieldHealth() >= damage)
            {
                shield.GetComponent<enemyShield>().damageShield(damage);
                return curHealth;
            }
            else
            {
                // Leftover is measured against the shield's health before the hit. Example: shield
                // 30, damage 50 gives 20, which then carries on to this enemy's health.
                float treshold = damage - shield.GetComponent<enemyShield>().getShieldHealth();
                shield.GetComponent<enemyShield>().damageShield(damage);
                damage = treshold;
            }
        }

        // The flash is set on this part even when the damage is forwarded to mainEnemy below.
        bDamaged = true;
        colorTimer = 0f;

        
        if (mainEnemy && mainEnemy.GetComponent<enemyHP>())
        {
            // The forwarded call runs the main enemy's own shield, lifesteal and death logic, and
            // its health is what this returns.
            return mainEnemy.GetComponent<enemyHP>().damageEnemy(damage);
        }

        // The player is healed by damage × the "gloating" stat through setHP with a positive
        // value.
        curHealth -= damage;

        //add lifesteal
        GameObject.FindWithTag("Player").GetComponent<playerHP>().setHP(damage*stats.instance.getStat("gloating"), false);


        // Icon bands: at or below 10% of max use icon 3, 25% icon 2, 50% icon 1, otherwise icon 0.
        // For example, max 100 and current 20 select icon 2. healthIcons needs four entries.
        if (healthObject)
        {
            if (curHealth <= health * .1f)
            {
                healthObject.GetComponent<SpriteRenderer>().sprite = healthIcons[3];
            }
            else if (curHealth <= health * .25f)
            {
                healthObject.GetComponent<SpriteRenderer>().sprite = healthIcons[2];
            }
            else if (curHealth <= health * .5f)
            {
                healthObject.GetComponent<SpriteRenderer>().sprite = healthIcons[1];
            }
            else
            {
                healthObject.GetComponent<SpriteRenderer>().sprite = healthIcons[0];
            }
        }


        // Start sets enemyObject to this object when it is unassigned, so from then on death
        // handling can proceed.
        if (enemyObject == null) return curHealth;
        if (curHealth <= 0f && !bDestroyed)
        {
            // Score gain is scaled by the "scoreGain" stat and rounded, so 100 × 1.5 adds 150.
            myGameManager.score += (int)Mathf.Round(score * stats.instance.getStat("scoreGain"));


            curHealth = 0f;
            explode();
            // Child enemies only spawn explosions; their own health and score are not touched
            // here.
            if (childEnemies != null)
            {
                foreach (GameObject child in childEnemies)
                {
                    child.GetComponent<enemyHP>().explode();
                }
            }

            if (audioManager != null)
            {
                // Volume falls off linearly with distance to the player. At 5 units it is 0.75,
                // and at 20 or more it is clamped to 0.
                audiovolume = (20f - myGameManager.playerDistance(this.transform.position)) / 20f;
                if (audiovolume < 0f) audiovolume = 0f;
                audioManager.Play("explosion1", audiovolume);
            }

            if (GetComponent<dropLoot>() != null)
            {
                GetComponent<dropLoot>().drop();
            }
            // The 0.25 s delay leaves time for the explosions and loot to spawn before the object
            // is removed. Removal also disables it, which triggers OnDisable.
            Destroy(enemyObject, .25f);

            bDestroyed = true;
            myGameManager.enemiesKilled++;
        }
        return curHealth;
    }

    /// <summary>
    /// Health is capped at its maximum. The icon update and green flash mirror damageEnemy.
    /// </summary>
    public float healEnemy(float heal)
    {
        curHealth += heal;
        if (curHealth > health) curHealth = health;

        bHealed = true;
        colorTimer = 0f;

        if (healthObject)
        {
            if (curHealth <= health * .1f)
            {
                healthObject.GetComponent<SpriteRenderer>().sprite = healthIcons[3];
            }
            else if (curHealth <= health * .25f)
            {
                healthObject.GetComponent<SpriteRenderer>().sprite = healthIcons[2];
            }
            else if (curHealth <= health * .5f)
            {
                healthObject.GetComponent<SpriteRenderer>().sprite = healthIcons[1];
            }
            else
            {
                healthObject.GetComponent<SpriteRenderer>().sprite = healthIcons[0];
            }
        }

        // The heal sound uses the same distance falloff as the death sound.
        audiovolume = (20f - myGameManager.playerDistance(this.transform.position)) / 20f;
        if (audiovolume < 0f) audiovolume = 0f;
        audioManager.Play("heal1", audiovolume);

        return curHealth;
    }

    public void explode()
    {
        if (explosion)
        {
            // Nine explosion prefabs are placed at random points within the sprite's half-extents
            // around the centre, each with a random z rotation.
            for (int i = 0; i < 9; i++)
            {
                explosionPositionRnd = transform.position;
                explosionPositionRnd.x += Random.Range(-1f * gameObjectSize.x, gameObjectSize.x);
                explosionPositionRnd.y += Random.Range(-1f * gameObjectSize.y, gameObjectSize.y);
                Instantiate(explosion, explosionPositionRnd, Quaternion.Euler(0f, 0f, Random.Range(0f, 360f)));
            }
        }
    }

    private void OnDisable()
    {
        // Skipping while the scene is unloading prevents wreckage from spawning during scene
        // teardown. Otherwise wreckage appears whenever the enemy is disabled or destroyed.
        if (!gameObject.scene.isLoaded)
            return;

        if (destroyedObject) Instantiate(destroyedObject, transform.position, transform.rotation);
    }


    // Start is called before the first frame update
    void Start()
    {
        curHealth = health;

        if (enemyObject == null) enemyObject = gameObject;


        audioManager = AudioManager.instance;

        // The sprite size is multiplied by local scale and then halved, giving half-extents. A 2×1
        // sprite at scale 1 yields (1, 0.5).
        gameObjectSize = new Vector2(GetComponent<SpriteRenderer>().size.x * transform.localScale.x, GetComponent<SpriteRenderer>().size.y * transform.localScale.y);
        gameObjectSize /= 2f;



        //get all sprites in the gameObject
        foreach (SpriteRenderer spriteRenderer in gameObject.GetComponentsInChildren<SpriteRenderer>())
        {
            // Ground-tagged sprites are left out so they never take on the hit or heal tint.
            if (spriteRenderer.gameObject.tag != "Ground") spriteRenderers.Add(spriteRenderer);
        }

        //get all sprites in the childEnemies
        if (childEnemies != null)
        {
            foreach (GameObject child in childEnemies)
            {
                foreach (SpriteRenderer spriteRenderer in child.GetComponentsInChildren<SpriteRenderer>())
                {
                    if (spriteRenderer.gameObject.tag != "Ground") spriteRenderers.Add(spriteRenderer);
                }
            }
        }
    }

    void Update()
    {
        if (spriteRenderers != null)
        {
            // Damage tint takes priority over heal tint. Either one is held until colorTimer
            // passes about 0.15 s, then its flag clears.
            if (bDamaged)
            {
                foreach (SpriteRenderer spriteRenderer in spriteRenderers)
                {
                    spriteRenderer.color = colorDamaged;
                }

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
            else if (bHealed)
            {
                foreach (SpriteRenderer spriteRenderer in spriteRenderers)
                {
                    spriteRenderer.color = colorHealed;
                }

                if (colorTimer < colorTimerMax)
                {
                    colorTimer += Time.deltaTime;
                }
                else
                {
                    colorTimer = 0f;
                    bHealed = false;
                }
            }
            else
            {
                foreach (SpriteRenderer spriteRenderer in spriteRenderers)
                {
                    // Only renderers that still show one of the two tints are reset to white. Any
                    // other colour set elsewhere is kept.
                    if (spriteRenderer.color == colorDamaged || spriteRenderer.color == colorHealed)
                    {
                        spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }
    }
}
