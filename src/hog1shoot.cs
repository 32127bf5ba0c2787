/*
 * Fires volleys of five bullets from five fixed points at a random interval of two to three
 * seconds. Start caches the world position and rotation of each fire point and each target once,
 * so later movement of those objects does not change where bullets spawn or aim. Update runs the
 * countdown and spawns each volley, and does nothing while paused or with the player beyond 100
 * units.
 */
using UnityEngine;

public class hog1shoot : MonoBehaviour
{
    /// <summary>
    /// Both arrays need at least five entries, since Start and Update index 0 to 4.
    /// </summary>
    public GameObject[] firePoints = new GameObject[5];
    public GameObject[] targetPoints = new GameObject[5];
    public GameObject bullet;
    public gameManager myGameManager;

    private float fireRate = 2;
    private float projectileSpeed = 15;
    private float startShooting;
    private float fireRateRnd;
    private float damage = 10;
    private float accuracy;
    private float timeCounter;

    // Spawn points of bullets
    private Vector3[] firePos = new Vector3[5];
    private Quaternion[] fireRot = new Quaternion[5];

    // Targets of bullets
    private Vector3[] targetPos = new Vector3[5];

    // Current bullet spawn and target
    private Vector3 spawnPoint;
    private Vector3 targetPoint;

    // AudioManager
    private float audiovolume;

    // Use this for initialization
    void Start()
    {
        // Random first delay of up to fireRate seconds before the countdown first resets.
        startShooting = Random.Range(0, fireRate);
        timeCounter = startShooting;

        // Randomized fire rate
        fireRateRnd = fireRate + Random.Range(0, 1.0f);

        // for each bullet: save initial position to local variables
        for (int i = 0; i < 5; i++)
        {
            firePos[i] = firePoints[i].transform.position;
            fireRot[i] = firePoints[i].transform.rotation;
            targetPos[i] = targetPoints[i].transform.position;
        }
    }

    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        if (timeCounter < 0)
        {
            // Each reset picks a new interval in fireRate..fireRate + 1, e.g. 2.6 s.
            fireRateRnd = fireRate + Random.Range(0, 1.0f);
            timeCounter = fireRateRnd;
        }

        // True only on the frame right after the reset above, because the countdown then subtracts
        // deltaTime; that gives one volley per interval.
        if (timeCounter == fireRateRnd)
        {
            for (int i = 0; i < 5; i++)
            {
                spawnPoint = firePos[i];
                targetPoint = targetPos[i];

                GameObject newBullet = Instantiate(bullet, firePos[i], fireRot[i]) as GameObject;
                newBullet.GetComponent<shootBullet>().spawnPoint = spawnPoint;
                newBullet.GetComponent<shootBullet>().targetPoint = targetPoint;
                newBullet.GetComponent<shootBullet>().speed = projectileSpeed;
                newBullet.GetComponent<shootBullet>().accuracy = accuracy;
                newBullet.GetComponent<bullet>().damage = damage;
                newBullet.GetComponent<bullet>().shooterTag = "Enemy";

                // Audio Manager
                audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
                if (audiovolume < 0) { audiovolume = 0; }
                // Played once per bullet, so each volley plays the sound five times.
                AudioManager.instance.Play("enemy-shoot1", audiovolume);
            }
        }
        timeCounter -= Time.deltaTime;
    }
}
