/*
 * Aims a gun at the player and fires bullets while the tower is active and the player is inside
 * its check area. Update reloads timeCounter with fireRate once the counter goes below zero, then
 * calls shootDirected each frame. shootDirected fires only when timeCounter exactly equals
 * fireRate, which is true on the frame right after a reload. It then eases the gun toward the
 * player's angle and counts timeCounter down, but only while the player is in range. After each
 * shot, fireRate is rolled again, so the next reload uses a new interval.
 */
using UnityEngine;

public class battleshiptower1 : MonoBehaviour
{
    public GameObject gun;
    public GameObject firePoint;
    public GameObject targetPoint;
    public GameObject bullet;
    public GameObject playerCheck;

    /// <summary>
    /// Seconds for the gun to ease from its captured angle to the target angle.
    /// </summary>
    private float lerpTimerMax = 0.5f;

    private float fireRate = 1.0f;
    private float projectileSpeed = 15.0f;
    private float accuracy = 5.0f;
    private float damage = 10.0f;

    public bool active = false;
    public gameManager myGameManager;
    AudioManager audioManager;
    float audiovolume;

    private float timeCounter;

    private float lerpTimer;
    private float lerpTimerPercentage;

    private float curAlpha;

    void shootDirected()
    {
        if (playerCheck.GetComponent<colliderCheck>().bPlayer)
        {
            Vector3 towerPos = firePoint.transform.position;
            Vector3 playerPos = myGameManager.playerPos;

            float x = towerPos.x - playerPos.x;
            float y = towerPos.y - playerPos.y;

            float result;
            // Angle of the tower-to-player vector from vertical, in degrees, offset by the tower's
            // own z rotation. The branches below then correct it for the quadrant.
            result = Mathf.Atan(x / y);
            result *= Mathf.Rad2Deg;

            result += transform.rotation.eulerAngles.z;


            if (x < 0 && y < 0)
            {
                result = -180 - result;
            }
            else if (x < 0 && y > 0)
            {
                // Example without tower rotation: x = -3 and y = 3 gives Atan(-1), which is -45,
                // and this branch turns it into 45.
                result = -result;
            }
            else if (x > 0 && y < 0)
            {
                result = -180 - result;
            }
            else
            {
                result = -result;
            }

            if (timeCounter == fireRate)
            {
                GameObject instant;
                instant = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
                instant.GetComponent<shootBullet>().spawnPoint = firePoint.transform.position;
                instant.GetComponent<shootBullet>().targetPoint = targetPoint.transform.position;
                instant.GetComponent<shootBullet>().speed = projectileSpeed;
                instant.GetComponent<shootBullet>().accuracy = accuracy;
                instant.GetComponent<bullet>().damage = damage;
                instant.GetComponent<bullet>().shooterTag = "Enemy";
                // Volume falls linearly from 1 at the tower to 0 at 20 units or more; at 5 units
                // it is 0.75.
                audiovolume = (20.0f - myGameManager.playerDistance(gameObject.transform.position)) / 20.0f;
                if (audiovolume < 0.0f) { audiovolume = 0.0f; }
                audioManager.Play("enemy-shoot1", audiovolume);
                // The next interval is between 0.75 and 1.25 seconds.
                fireRate = 0.5f + Random.Range(0.25f, 0.75f);
            }

            // Angles below -120 are wrapped up by 360. Any angle still outside plus or minus 120
            // keeps lerpTimer at zero, so the gun does not start a new swing there.
            if (result < -120) { result += 360; }
            if (result > 120 || result < -120) { lerpTimer = 0; }
            // Each swing starts from the gun's current angle, captured whenever lerpTimer is zero.
            if (lerpTimer == 0) { curAlpha = gun.transform.localEulerAngles.z; }
            lerpTimerPercentage = lerpTimer / (lerpTimerMax);
            gun.transform.localRotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(curAlpha, result, lerpTimerPercentage));
            // Within one degree of the target, the swing restarts from the current angle, so the
            // gun keeps tracking a moving player.
            if (Mathf.Abs(Mathf.DeltaAngle(curAlpha, result)) < 1.0f ) { lerpTimer = 0; }
            timeCounter -= Time.deltaTime;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        audioManager = AudioManager.instance;
        fireRate = 0.5f + Random.Range(0.25f, 0.75f);
        // The first shot comes after half an interval of the player being in range, when the
        // counter first drops below zero.
        timeCounter = fireRate/2.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (myGameManager.playerDistance(gameObject.transform.position) > 100.0f || myGameManager.isPaused || !active) { return; }
        if (timeCounter < 0)
        {
            timeCounter = fireRate;
        }

        shootDirected();
        lerpTimer += Time.deltaTime;
    }
}
