/*
 * Turns a gun toward the player while playerCheck detects them and fires bursts of eleven shots.
 * Update restarts timeCounter at fireRate, or during a burst at the growing burstRateStacking.
 * shootDirected starts a burst when the counter sits at fireRate and fires whenever it equals
 * burstRateStacking. It ends the burst after the eleventh bullet.
 */
using UnityEngine;

public class tower3shoot : MonoBehaviour
{
    public GameObject gun;
    public GameObject playerCheck;
    public GameObject firePoint;
    public GameObject targetPoint;
    public GameObject bullet;
    public gameManager myGameManager;
    float fireRate = 2.5f;
    float projectileSpeed = 15f;
    float accuracy = 5f;
    float damage = 10f;
    float timeCounter;
    /// <summary>
    /// Delay before the first shot of a burst; each later shot adds 0.075 s.
    /// </summary>
    float burstRate = 1.5f;
    float burstRateStacking;
    bool burstMode;
    int bulletCount;

    AudioManager audioManager;
    float audiovolume;

    void shootDirected()
    {
        // Aiming, burst start and firing all wait while the player is undetected, though Update
        // keeps restarting the countdown.
        if (playerCheck.GetComponent<playerCheck>().bPlayerDetected)
        {
            Vector3 myCoord;
            Vector3 playerCoord;
            myCoord = firePoint.transform.position;
            playerCoord = myGameManager.playerPos;
            float diffX = myCoord.x - playerCoord.x;
            float diffY = myCoord.y - playerCoord.y;

            float targetAngle;
            // Maps the player offset to a local z angle by quadrant; for example, a player
            // directly below the fire point gives -90.
            targetAngle = Mathf.Atan(diffX/diffY);
            targetAngle *= Mathf.Rad2Deg;
            if (diffX < 0f && diffY < 0f)
            {
                targetAngle = -90f + targetAngle;
            }
            else if (diffX < 0f && diffY > 0)
            {
                targetAngle = -90f - targetAngle;
            }
            else if (diffX > 0f && diffY < 0f)
            {
                targetAngle = -90f - targetAngle;
            }
            else
            {
                targetAngle -= 90f;
            }


            float curAngle;
            curAngle = gun.transform.localEulerAngles.z;
            lerpTimerPercentage = lerpTimer/lerpTimerMax;
            gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(curAngle, targetAngle, lerpTimerPercentage));
            if (Mathf.Abs(Mathf.DeltaAngle (curAngle, targetAngle)) < 1f)
            {
                lerpTimer = 0f;
            }

            
            // Only a reset to fireRate reaches 2.5, so this starts a new burst. The counter then
            // drains from 2.5, and the first shot comes 2.5 s later, when Update resets it to
            // burstRateStacking.
            if (timeCounter >= fireRate)
            {
                burstMode = true;
                bulletCount = 0;
                burstRateStacking = burstRate;
            }

            // Exact equality holds only on a reset frame, so each reset fires at most one bullet.
            if (timeCounter == burstRateStacking && burstMode)
            {
                GameObject curBullet = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
                curBullet.GetComponent<shootBullet>().spawnPoint = firePoint.transform.position;
                curBullet.GetComponent<shootBullet>().targetPoint = targetPoint.transform.position;
                curBullet.GetComponent<shootBullet>().speed = projectileSpeed;
                curBullet.GetComponent<shootBullet>().accuracy = accuracy;
                curBullet.GetComponent<bullet>().damage = damage;
                curBullet.GetComponent<bullet>().shooterTag = "Enemy";
                audiovolume = (20f - myGameManager.playerDistance(transform.position))/20f;
                if (audiovolume < 0f) { audiovolume = 0f; }
                audioManager.Play("enemy-shoot1", audiovolume);

                bulletCount += 1;
                // Example: after shot 1 the next wait is 1.575 s; after shot 10 it is 2.25 s.
                burstRateStacking = burstRate + 0.075f*bulletCount;
            }
            // After 11 shots the next reset uses fireRate, which starts a new burst.
            if (bulletCount > 10)
            {
                burstMode = false;
            }
        }
    }

    /// <summary>
    /// Turning timer: the fraction clamps at 1 after 0.5 s and restarts once the gun is within 1
    /// degree.
    /// </summary>
    float lerpTimer;
    float lerpTimerMax = 0.5f;
    float lerpTimerPercentage;

    void Start()
    {
        audioManager = AudioManager.instance;
        burstRateStacking = burstRate;
    }

    // Update is called once per frame
    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100f || myGameManager.isPaused) { return; }

        // During a burst the countdown restarts at the per-shot delay instead of fireRate.
        if (burstMode)
        {
            if (timeCounter < 0f)
            {
                timeCounter = burstRateStacking;
            }
        }
        else
        {
            if (timeCounter < 0f)
            {
                timeCounter = fireRate;
            }
        }

        shootDirected();
        
        timeCounter -= Time.deltaTime;
        lerpTimer += Time.deltaTime;
    }
}
