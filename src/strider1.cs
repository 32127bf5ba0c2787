/*
 * Moves an enemy back and forth along x or y and fires volleys of six bullets at random intervals.
 * Update handles firing only within 100 units of the player and while the game is unpaused.
 * FixedUpdate moves the enemy through its Rigidbody2D: it reverses when either front check reports
 * a turn and halts when one of them sees the player or health is at or below 0.
 */
using UnityEngine;

public class strider1 : MonoBehaviour
{
    public GameObject[] firePoints = new GameObject[6];
    public GameObject[] targetPoints = new GameObject[6];
    /// <summary>
    /// Per-volley copies of the fire points' positions and rotations and the target points'
    /// positions, indexed like firePoints.
    /// </summary>
    Vector3[] firePos = new Vector3[6];
    Quaternion[] fireRot = new Quaternion[6];
    Vector3[] targetPos = new Vector3[6];
    public GameObject enemy;
    public bool orientation;
    public GameObject frontCheck1;
    public GameObject frontCheck2;
    public GameObject bullet;
    public gameManager myGameManager;
    Rigidbody2D thisRigidbody;
    float startShooting;
    float fireRate = 1.5f;
    float fireRateRnd;
    float projectileSpeed = 15f;
    float accuracy;
    float damage = 10f;
    float timeCounter;
    Vector3 spawnPoint;
    Vector3 targetPoint;
    float audiovolume;

    /// <summary>
    /// Either +1 or -1; Start flips it at random and FixedUpdate flips it on a turn.
    /// </summary>
    float direction = -1f;
    float speed = 5f;
    /// <summary>
    /// Only the axis chosen by orientation is ever written, so the other stays 0.
    /// </summary>
    Vector3 move;

    void moveX()
    {
        move.x = direction*speed;
    }

    void moveY()
    {
        move.y = direction*speed;
    }

    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        // Random first delay of up to 1.5 s before the first volley.
        startShooting = Random.Range(0f, fireRate);
        timeCounter = startShooting;
        fireRateRnd = fireRate + Random.Range(0f, 1f);

        if (Random.Range(0, 2) > 0)
        {
            direction *= -1f;
        }
    }

    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100f || myGameManager.isPaused) { return; }
        // A reset sets timeCounter to exactly fireRateRnd, so the equality check below holds on
        // that frame only. This fires one volley per interval of 1.5 to 2.5 s.
        if (timeCounter < 0f)
        {
            fireRateRnd = fireRate + Random.Range(0f, 1f);
            timeCounter = fireRateRnd;
        }

        if (timeCounter == fireRateRnd)
        {
            fireRateRnd = fireRate + Random.Range(0f, 1f);
            for (int i = 0; i < 6; i++)
            {
                firePos[i] = firePoints[i].transform.position;
                fireRot[i] = firePoints[i].transform.rotation;
                targetPos[i] = targetPoints[i].transform.position;

                spawnPoint = firePos[i];
                targetPoint = targetPos[i];
                GameObject curBullet = Instantiate(bullet, firePos[i], fireRot[i]);
                curBullet.GetComponent<shootBullet>().spawnPoint = spawnPoint;
                curBullet.GetComponent<shootBullet>().targetPoint = targetPoint;
                curBullet.GetComponent<shootBullet>().speed = projectileSpeed;
                curBullet.GetComponent<shootBullet>().accuracy = accuracy;
                curBullet.GetComponent<bullet>().damage = damage;
                curBullet.GetComponent<bullet>().shooterTag = "Enemy";
                // Volume falls linearly from 1 at the strider to 0 at 20 units and is clamped at
                // 0; at 5 units it is 0.75. The sound plays once per bullet, so six times per
                // volley.
                audiovolume = (20f - myGameManager.playerDistance(transform.position))/20f;
                if (audiovolume < 0f) { audiovolume = 0f; }
                AudioManager.instance.Play("enemy-shoot1", audiovolume);
            }
        }
        
        timeCounter -= Time.deltaTime;
    }

    void FixedUpdate()
    {
        if (myGameManager.playerDistance(transform.position) > 100f || myGameManager.isPaused) { return; }
        if (enemy.GetComponent<enemyHP>().curHealth <= 0f) { return; }
        // Stops moving while either check sees the player.
        if (frontCheck1.GetComponent<frontCheck>().bPlayer || frontCheck2.GetComponent<frontCheck>().bPlayer) { return; }
        if (frontCheck1.GetComponent<frontCheck>().bTurn || frontCheck2.GetComponent<frontCheck>().bTurn)
        {
            direction *= -1f;
        }
        if (orientation)
        {
            moveX();
        }
        else
        {
            moveY();
        }
        // move is in units per second, so the enemy travels 5 units per second along the chosen
        // axis.
        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
