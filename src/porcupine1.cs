/*
 * Walks an enemy back and forth, turning at edges, and fires volleys of four bullets at random
 * intervals. It answers damage by sometimes turning around and firing early. Update counts
 * timeCounter down and fires a volley each time it is reset; FixedUpdate moves at a constant speed
 * unless health is zero or less. Both skip while paused or while the player is over 100 units
 * away, which freezes the timers. Touching the player head-on deals damage and a push.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

//Shoot bullet with slight movement towards currect target position
public class porcupine1 : MonoBehaviour
{
    public GameObject enemy;
    public GameObject[] firePoints = new GameObject[4];
    /// <summary>
    /// These caches are refilled on every volley; index i pairs firePoints[i] with targetPoints[i].
    /// </summary>
    private Vector3[] firePos = new Vector3[4];
    private Quaternion[] fireRot = new Quaternion[4];
    public GameObject[] targetPoints = new GameObject[4];
    private Vector3[] targetPos = new Vector3[4];
    public gameManager myGameManager;
    public GameObject groundCheck;
    public GameObject frontCheck;
    public GameObject playerCheck;
    public GameObject bullet;

    /// <summary>
    /// This is the base interval. Each later interval is 1.5 s plus a random 0 to 1 s, while the
    /// first volley comes after a random 0 to 1.5 s.
    /// </summary>
    private float fireRate = 1.5f;
    private float startShooting;
    private float fireRateRnd;
    private float timeCounter;
    private float projectileSpeed = 15f;
    private float accuracy;
    private Vector3 spawnPoint;
    private Vector3 targetPoint;
    private float damage = 10f;
    private float audiovolume;
    private float direction = -1f;
    private bool bPushPlayer;
    private Vector3 pushForce = new Vector3(30f, 20f, 0);
    private float speed = 4f;
    private Vector3 move;
    private Rigidbody2D thisRigidbody;

    private float health;
    private float revengeTimer;

    private void shoot()
    {
        // Fires one bullet per pair, each from its fire point toward its own target point. The
        // shot sound plays once per bullet, so four times per volley.
        for (int i = 0; i < 4; i++)
        {
            //fire pos
            firePos[i] = firePoints[i].transform.position;    //fire from gun position
            fireRot[i] = firePoints[i].transform.rotation;
            //target pos
            targetPos[i] = targetPoints[i].transform.position;
            //compare
            spawnPoint = firePos[i];
            targetPoint = targetPos[i];

            //fire
            GameObject newBullet = Instantiate(bullet, firePos[i], fireRot[i]);
            newBullet.GetComponent<shootBullet>().spawnPoint = spawnPoint;
            newBullet.GetComponent<shootBullet>().targetPoint = targetPoint;
            newBullet.GetComponent<shootBullet>().speed = projectileSpeed;
            newBullet.GetComponent<shootBullet>().accuracy = accuracy;
            newBullet.GetComponent<bullet>().damage = damage;
            newBullet.GetComponent<bullet>().shooterTag = "Enemy";
            audiovolume = (20 - myGameManager.playerDistance(this.transform.position)) / 20;
            if (audiovolume < 0)
            {
                audiovolume = 0;
            }
            AudioManager.instance.Play("enemy-shoot1", audiovolume);
        }

    }
    private void moveX()
    {
        if (groundCheck.GetComponent<groundCheck>().bTurn == true || frontCheck.GetComponent<frontCheck>().bTurn == true)
        {
            turn();
        }


        // This is a constant 4 units per second; with a 0.02 s step it comes to 0.08 units per
        // step.
        move.x = direction * speed;
    }

    private void turn()
    {
        // The scale x takes the old direction before the flip. Moving left (-1), the scale becomes
        // -1 and travel turns to +1.
        gameObject.transform.localScale = new Vector3(direction, 1, 1);
        direction *= -1;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (frontCheck.GetComponent<frontCheck>().bPlayer == true && bPushPlayer == false && collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<playerHP>().setHP(-1f * damage, false);
            // The x of pushForce is negated while moving toward -x, so the player is knocked along
            // the direction of travel: (-30, 20) or (30, 20).
            if (direction == -1)
            {
                collision.gameObject.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x * -1, pushForce.y, pushForce.z));
            }
            else
            {
                collision.gameObject.GetComponent<playercontroller>().pushPlayer(pushForce);
            }

            // This blocks further hits until the player's collision ends.
            bPushPlayer = true;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            bPushPlayer = false;
        }
    }

    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        startShooting = Random.Range(0, fireRate);           //randomize start of firing
        timeCounter = startShooting;
        fireRateRnd = fireRate + Random.Range(0f, 0.5f);    //randomize fire rate
        // Full health to compare with, so the first frame counts no hit.
        health = enemy.GetComponent<enemyHP>().health;
    }

    void Update()
    {
        if (myGameManager.playerDistance(this.transform.position) > 100 || myGameManager.isPaused == true)
        {
            return;
        }

        
        // FIRE BULLET
        if (timeCounter < 0)
        {
            fireRateRnd = fireRate + Random.Range(0f, 1f);
            timeCounter = fireRateRnd;
        }
        // Exact equality holds only in the frame timeCounter was just reset, before the decrement
        // below, so each reset fires exactly one volley.
        if (timeCounter == fireRateRnd)
        {
            this.shoot();
        }

        //react to damage
        if(enemy.GetComponent<enemyHP>().curHealth != health && Random.Range(0f,1f) < 0.2f && revengeTimer < 0)
        {
            //turn
            if(Random.Range(0f, 1f) < 0.33f)
            {
                // A third of the reactions also turn the porcupine around.
                turn();
            }
            //shoot
            timeCounter -= Random.Range(0.5f, 1.5f);

            // Any change in health since the last frame has a 20% chance to start this reaction,
            // with a 1.5 s cooldown. The random subtraction brings the next volley forward. For
            // example, 1.0 s left minus 1.2 leaves -0.2, so the next frame resets the counter and
            // fires.
            revengeTimer = 1.5f;
        }

        // Health is stored every frame, so the check above compares only against the previous
        // frame.
        health = enemy.GetComponent<enemyHP>().curHealth;
        timeCounter -= Time.deltaTime;
        revengeTimer -= Time.deltaTime;
    }

    void FixedUpdate()
    {
        if (myGameManager.playerDistance(this.transform.position) > 100 || myGameManager.isPaused == true)
        {
            return;
        }
        //MOVE
        if (enemy.GetComponent<enemyHP>().curHealth <= 0)  //not do anything if the enemy is dead
        {
            return;
        }
        moveX();
        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
        
    }
}
