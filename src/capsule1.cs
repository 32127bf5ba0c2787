/*
 * Drives a falling capsule that hurts and knocks back a player it hits while falling, then lands,
 * opens, releases one enemy and removes itself. FixedUpdate moves it down at 30 units per second
 * through fall() until ground, or an enemy when enemyCollision is set, is under the fall check.
 * Update then counts time since landing. At one second it opens the shell, searches for a clear
 * spot and spawns the enemy. At two seconds it destroys the capsule. All behaviour stops once the
 * enemy part's health reaches zero.
 */
using UnityEngine;

public class capsule1 : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject spawnEnemy;
    public bool flyingEnemy;
    public GameObject enemy;
    public GameObject health;
    public GameObject fallCheck;
    public GameObject leftCheck;
    public GameObject rightCheck;
    public GameObject spawnCheck;
    public Animator animator;

    public bool enemyCollision;

    private float damage = 10.0f;

    Rigidbody2D thisRigidbody;
    Vector3 move;

    /// <summary>
    /// Used directly as a downward speed in units per second, not as an acceleration.
    /// </summary>
    private float gravity = -30f;

    private Vector3 pushForce = new Vector3(-20.0f, 0.0f, 0.0f);

    private bool bLanded;
    private float landedCounter = 0.0f;

    AudioManager audioManager;
    float audiovolume;

    bool bPushPlayer;

    bool bSpawned;
    bool bPreventSpawn;

    float lSpawnCounter;
    float lSpawnCounterSign;

    GameObject thisSpawnedEnemy;

    float flyingEnemyHeight;

    bool bAnimInit;

    bool bDestroyed;
    // Start is called before the first frame update
    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        flyingEnemyHeight = Random.Range(3.0f, 5.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (enemy.GetComponent<enemyHP>().curHealth <= 0) { return; }
        if (landedCounter > 1.0f && !bAnimInit) {
            // Opening makes the shell non-solid, untagged and destructible, and removes the health
            // object.
            enemy.GetComponent<Collider2D>().enabled = false;
            enemy.tag = "Untagged";
            enemy.GetComponent<enemyHP>().bIndestructable = false;
            Destroy(health);
            animator.SetBool("open", true);
            bAnimInit = true;
        }

        // Destroy takes effect at the end of the frame, so the flag stops repeated calls until
        // then.
        if (landedCounter > 2.0f && !bDestroyed) {
            Destroy(gameObject);
            bDestroyed = true;
        }

        if (bLanded) {
            if (landedCounter > 1.0f) {
                if (lSpawnCounter < 5) {
                    // Each blocked frame moves the spawn check by a growing step with alternating
                    // sign: +0.5, then -1.0, then +1.5, and so on. The check's net position
                    // zigzags outward, at +0.5, -0.5, +1.0 and so on. Once lSpawnCounter reaches
                    // 5, the check is no longer moved or read, and bPreventSpawn keeps its last
                    // value.
                    if (spawnCheck.GetComponent<colliderCheck>().bPlayer || spawnCheck.GetComponent<colliderCheck>().bEnemy || spawnCheck.GetComponent<colliderCheck>().bGround) {
                        bPreventSpawn = true;
                        lSpawnCounter += 0.5f;
                        if (lSpawnCounter % 1.0f == 0.0f) {
                            lSpawnCounterSign = -1.0f;
                        } else {
                            lSpawnCounterSign = 1.0f;
                        }
                        spawnCheck.transform.position = new Vector3(spawnCheck.transform.position.x + (lSpawnCounter * lSpawnCounterSign), spawnCheck.transform.position.y, spawnCheck.transform.position.z);
                    } else {
                        bPreventSpawn = false;
                    }
                }
                
                if (!bPreventSpawn && !bSpawned) {
                    // The x offset is the last step taken, lSpawnCounter times its sign, placed
                    // 0.5 above the capsule.
                    thisSpawnedEnemy = Instantiate(spawnEnemy, new Vector3(this.gameObject.transform.position.x + (lSpawnCounter * lSpawnCounterSign), this.gameObject.transform.position.y + 0.5f, this.gameObject.transform.position.z), new Quaternion(0, 0, 0, 1));
                    bSpawned = true;
                }
            }
            landedCounter += Time.deltaTime;
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        // The player is only hurt while the capsule is still falling and touching a side check.
        // bPushPlayer limits this to one hit per contact and clears when the player leaves.
        if (leftCheck.GetComponent<fallCheck>().bPlayer && !bPushPlayer && !bLanded && collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<playerHP>().setHP(-1.0f * damage, false);
            // The left side pushes the player 20 units in negative x; the right side mirrors this.
            collision.gameObject.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x, pushForce.y, pushForce.z));
            bPushPlayer = true;
        }

        if (rightCheck.GetComponent<fallCheck>().bPlayer && !bPushPlayer && !bLanded && collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<playerHP>().setHP(-1.0f * damage, false);
            collision.gameObject.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x * -1.0f, pushForce.y, pushForce.z));
            bPushPlayer = true;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            bPushPlayer = false;
        }
    }

    void fall()
    {
        // Resets the fall speed each step; it is set to zero only on the landing step.
        move.y = gravity;

        if (fallCheck.GetComponent<colliderCheck>().bGround || (enemyCollision && fallCheck.GetComponent<colliderCheck>().bEnemy))
        {
            move.y = 0.0f;
            bLanded = true;
            // fall() only runs before landing, so the landing sound plays once. Volume is 1 at the
            // capsule and 0 at 20 units or more.
            audiovolume = (20.0f - myGameManager.playerDistance(this.gameObject.transform.position)) / 20.0f;
            if (audiovolume < 0.0f) { audiovolume = 0.0f; }
            AudioManager.instance.Play("landing1", audiovolume);
        }
    }

    void FixedUpdate()
    {
        if (enemy.GetComponent<enemyHP>().curHealth <= 0) { return; }
        if (!bLanded)
        {
            fall();
            thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
        }

        if (flyingEnemy && thisSpawnedEnemy != null) {
            // A flying enemy is lifted 3 to 5 units per second while the capsule exists. Since the
            // capsule is removed at two seconds, this lasts about one second.
            thisSpawnedEnemy.transform.position += new Vector3(0, flyingEnemyHeight, 0) * Time.fixedDeltaTime;
        }
    }
}
