/*
 * Drops a mine at a constant speed until it rests on the ground, then blows it up when the player
 * reaches one of its triggers. FixedUpdate calls fall until the mine lands, moving the rigidbody
 * by the vertical speed that fall sets, and it calls destroyMine on every step. All of this stops
 * once enemy's enemyHP health is zero or less. The blast spawns effects, plays a sound scaled by
 * distance, damages every player or rocket inside the damage radius, and removes the mine.
 */
using UnityEngine;
using UnityEngine.AI;

public class mine1 : MonoBehaviour
{
    public GameObject enemy;
    public GameObject playerTrigger;
    public GameObject heightTrigger;
    public GameObject dmgRadius;
    public GameObject explosion;
    public gameManager myGameManager;
    public float damage = 10f;

    private bool bLanded = false;
    /// <summary>
    /// This is used as a fixed fall speed, not as an acceleration. With a 0.02 s step the mine
    /// moves 0.4 units down per step.
    /// </summary>
    private float gravity = -20.0f;
    private float maxDistance = 100f;
    private Rigidbody2D thisRigidbody;
    private Vector3 move;
    private float audiovolume;
    private Vector3 explosionPositionRnd;  //for spawning explosions at random positions 
    private bool bDestroyed;
    private void fall()
    {
        // While the mine falls, an enemy inside playerTrigger makes the mine itself (enemy) take
        // 100 damage.
        if (playerTrigger.GetComponent<colliderCheck>().bEnemy == true) //enemy gets killed instantly
        {
            enemy.GetComponent<enemyHP>().damageEnemy(100);
        }

        //check if we are close to ground
        if (Physics2D.Raycast(transform.position, -transform.up, maxDistance, LayerMask.GetMask("Ground")))
        {
            if (Physics2D.Raycast(transform.position, -transform.up, maxDistance, LayerMask.GetMask("Ground")).distance > 0.2f)
            {
                move.y = gravity;
            }
            else
            {
                // Within 0.2 units of the ground the mine counts as landed. bLanded then stops
                // FixedUpdate from calling fall again, so the landing sound plays only once.
                move.y = 0;
                if (bLanded == false)
                {
                    // Volume falls off linearly and reaches silence at 20 units. A player 5 units
                    // away gives (20 - 5) / 20 = 0.75; anything past 20 units is clamped to 0.
                    audiovolume = (20 - myGameManager.playerDistance(this.transform.position)) / 20;
                    if (audiovolume < 0)
                    {
                        audiovolume = 0;
                    }
                    AudioManager.instance.Play("landing1", audiovolume);
                }
                bLanded = true;
            }
        }
        else
        {
            // With no Ground within maxDistance below it, the mine is removed instead of falling.
            Destroy(this.gameObject);
        }
    }

    private void destroyMine()
    {
        if (playerTrigger.GetComponent<colliderCheck>().bPlayer == true ||
            heightTrigger.GetComponent<colliderCheck>().bPlayer == true)
        {
            // bDestroyed lets the blast run only once, because Destroy removes the object only
            // after the current update.
            if (bDestroyed == false)
            {
                bDestroyed = true;

                // Effects land in a square whose half-side is half the damage circle's radius.
                // With a radius of 4, each offset lies between -2 and 2 on both axes.
                float explosionSpawnRadius = dmgRadius.GetComponent<CircleCollider2D>().radius/2;

                //Random circle explosion
                if (explosion != null)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        explosionPositionRnd = this.transform.position;
                        explosionPositionRnd.x += Random.Range(-explosionSpawnRadius*1f, explosionSpawnRadius*
                            1f);
                        explosionPositionRnd.y += Random.Range(-explosionSpawnRadius*1f, explosionSpawnRadius*
                            1f);
                        Instantiate(explosion, explosionPositionRnd, Quaternion.Euler(0, 0, Random.Range(0f,
                            360f)));
                    }
                }

                audiovolume = (20 - myGameManager.playerDistance(this.transform.position)) / 20;
                if (audiovolume < 0)
                {
                    audiovolume = 0;
                }
                AudioManager.instance.Play("explosion1", audiovolume);

                // Each collected object can take damage through playerHP, through rocketHP, or
                // through both.
                if (dmgRadius.GetComponent<explosionRadius>().players.Count > 0)
                {
                    for (int i = 0; i < dmgRadius.GetComponent<explosionRadius>().players.Count; i++)
                    {
                        if (dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<playerHP>() != null)
                        {
                            dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<playerHP>().setHP(-1f * damage, false);
                        }
                        if (dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<rocketHP>() != null)
                        {
                            dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<rocketHP>().damageEnemy(damage);
                        }
                    }
                }
                Destroy(this.gameObject);
            }
        }
    }
    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (enemy.GetComponent<enemyHP>().curHealth <= 0)  //not do anything if the enemy is dead
        {
            return;
        }

        if (bLanded == false)
        {
            fall();
            thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
        }
        // heightTrigger is switched on once the mine has landed, so from then on destroyMine also
        // reacts to the player inside it.
        if(bLanded == true)
        {
            heightTrigger.SetActive(true);
        }

        destroyMine();
    }
}
