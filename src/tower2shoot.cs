/*
 * Controls a gun turret in one of two modes, chosen by bShootAuto. Directed mode turns the gun
 * toward the player while playerCheck detects them and fires every 2.5 s. It may also fire one
 * extra shot about half a second after taking damage. Auto mode sweeps the gun between 0 and -90
 * degrees and fires every 0.5 s on the outward sweep. Update shares one countdown, timeCounter,
 * between both modes and records health for the damage test.
 */
using UnityEngine;

public class tower2shoot : MonoBehaviour
{
    public GameObject enemy;
    public GameObject gun;
    public GameObject playerCheck;
    public GameObject firePoint;
    public GameObject targetPoint;
    public GameObject bullet;
    public gameManager myGameManager;
    public bool bShootAuto;
    /// <summary>
    /// Health as of the end of the previous Update; it is compared with the current value to detect
    /// a hit.
    /// </summary>
    float health;
    float fireRate = 2.5f;
    float projectileSpeed = 15f;
    float accuracy = 5;
    float damage = 10f;
    float timeCounter;

    AudioManager audioManager;
    float audiovolume;

    bool bAngleReload;
    /// <summary>
    /// Full sweep angle in degrees, reached when angleTimer equals angleTimerMax.
    /// </summary>
    float angle = -90f;
    float angleTimer;
    float angleTimerMax = 2f;
    float angleTimerPercentage;

    float lerpTimer;
    float lerpTimerMax = 0.5f;
    float lerpTimerPercentage;

    /// <summary>
    /// Counts down from 1.5 after a hit; the extra shot fires when it crosses 1, about 0.5 s later.
    /// </summary>
    float revengeTimer;

    void shootDirected()
    {
        if (playerCheck.GetComponent<playerCheck>().bPlayerDetected)
        {
            Vector3 myCoord;
            Vector3 playerCoord;
            myCoord = firePoint.transform.position;
            playerCoord = myGameManager.playerPos;
            float diffX = myCoord.x - playerCoord.x;
            float diffY = myCoord.y - playerCoord.y;

            float targetAngle;
            // Takes the angle of the offset from the player to the fire point and maps it, per
            // quadrant, onto a local z rotation. Example: with the player 3 units right and 3
            // above, diffX and diffY are -3, atan gives 45, and the result is -45. With the player
            // straight below, diffX is 0, so it falls to the last branch and gives -90.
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
            // LerpAngle clamps its fraction, so once lerpTimer passes 0.5 s the gun snaps to the
            // target; lerpTimer restarts at 0 once the gun is within 1 degree.
            lerpTimerPercentage = lerpTimer/lerpTimerMax;
            gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(curAngle, targetAngle, lerpTimerPercentage));
            if (Mathf.Abs(Mathf.DeltaAngle (curAngle, targetAngle)) < 1f)
            {
                lerpTimer = 0f;
            }

            
            if (enemy.GetComponent<enemyHP>().curHealth != health)
            {
                // The float range is 1 to 10, so this is roughly a one-in-nine chance per damaged
                // frame, and only when no extra shot is pending.
                if (UnityEngine.Random.Range(1f, 10f) > 9f && revengeTimer <= 0f)
                {
                    revengeTimer = 1.5f;
                }
            }

            // The second test matches roughly the first frame revengeTimer is at or below 1, since
            // its window is one frame's deltaTime wide.
            if (timeCounter == fireRate || (revengeTimer <= 1f && revengeTimer > 1f - Time.deltaTime))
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
            }

            // Counts down only while the player is detected, so a pending extra shot waits while
            // the player is out of sight.
            revengeTimer -= Time.deltaTime;
        }
    }

    void shootAngle()
    {
        // Read before angleTimer moves, so the gun lags the timer by one frame.
        angleTimerPercentage = angleTimer/angleTimerMax;
        // While bAngleReload is set, the timer runs back down to 0 and then clears the flag;
        // otherwise it rises to angleTimerMax and then sets the flag. This gives a 2 s sweep out
        // and a 2 s sweep back.
        if (bAngleReload)
        {
            if (angleTimer < 0f)
            {
                angleTimer = 0;
                bAngleReload = false;
            }
            else
            {
                angleTimer -= Time.deltaTime;
            }
        }
        else
        {
            if (angleTimer > angleTimerMax)
            {
                angleTimer = angleTimerMax;
                bAngleReload = true;
            }
            else
            {
                angleTimer += Time.deltaTime;
            }
        }
        // Example: angleTimer 1 gives a fraction of 0.5, so the gun sits at -45 degrees.
        gun.transform.localRotation = Quaternion.Euler(0f, 0f, angle*angleTimerPercentage);

        if (!bAngleReload)
        {
            if (timeCounter == fireRate)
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
            }
        }
    }

    void Start()
    {
        // Auto mode fires five times as often as directed mode.
        if (bShootAuto) { fireRate = 0.5f; }
        audioManager = AudioManager.instance;
    }

    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100f || myGameManager.isPaused) { return; }

        // A reset to exactly fireRate makes the equality tests in both modes fire on that frame
        // only.
        if (timeCounter < 0f)
        {
            timeCounter = fireRate;
        }

        if (bShootAuto)
        {
            shootAngle();
        }
        else
        {
            shootDirected();
        }
        
        // Recorded after shooting, so the next frame's comparison sees any damage taken in
        // between.
        health = enemy.GetComponent<enemyHP>().curHealth;
        timeCounter -= Time.deltaTime;
        lerpTimer += Time.deltaTime;
    }
}
