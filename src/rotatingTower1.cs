/*
 * Drives a stationary enemy turret. While the player is inside its check zone, the turret swings
 * its gun toward the player's position and fires a bullet each time its fire countdown is
 * refilled. Update gates everything on distance and pause and refills the countdown. It then
 * either calls shootDirected directly or, for armored towers, first runs towerArmor, which opens
 * and closes the shell at random and lets shootDirected run only after the opening animation
 * passes one second. Both routines share curAlpha and lerpTimer, so aiming after an animation
 * restarts from the gun's current angle.
 */
using UnityEngine;

public class rotatingTower1 : MonoBehaviour
{
    //start
    //settings
    public bool bArmored;

    //stats
    //fight
    private float fireRate = 2f;
    private float projectileSpeed = 15f;
    private float accuracy = 5;
    private float damage = 10;

    private float lerpTimerMax = 0.5f;
    /// <summary>
    /// Starts above 1 so towerArmor may change state on the very first frame instead of waiting out
    /// an animation.
    /// </summary>
    private float animationTimer = 10f;

    //GameObjects
    public GameObject gun;
    public GameObject playerCheck;
    public GameObject firePoint;
    public GameObject targetPoint;
    public GameObject bullet;
    public Animator animator;
    public PolygonCollider2D enemyCollider;
    public PolygonCollider2D groundCollider;
    
    //script Connections
    public gameManager myGameManager;

    //variables
    float timeCounter;
    AudioManager audioManager;
    float audiovolume;
    float lerpTimer;
    float lerpTimerPercentage;
    float curAlpha;

    bool bOpen;
    float openCheckTimer;
    bool bReadyToShoot;
    //functions
    //enemy does
    void shootDirected ()
    {
        if (playerCheck.GetComponent<colliderCheck>().bPlayer)
        {
            //calculate tangents
            Vector3 a = firePoint.transform.position;
            Vector3 b = myGameManager.playerPos;
            float x = a.x - b.x;
            float y = a.y - b.y;
            // Angle between the fire point and the player, measured from the vertical. It is
            // converted from radians to degrees and then offset by the tower's own z rotation.
            float alpha = Mathf.Atan(x / y);
            alpha = alpha * 360 / 6.28318530718f;
            alpha += gameObject.transform.rotation.eulerAngles.z;

            // Mirrors the angle into the quadrant Atan cannot report.
            if (x < 0 && y < 0) {
                alpha = -90 - alpha;
            } else if (x < 0 && y > 0)
            {
                alpha = 90 - alpha;
            } else if (x > 0 && y < 0)
            {
                // Example with an unrotated tower: fire point at the origin and player at (-1, 1)
                // give x = 1 and y = -1, so Atan gives -45 degrees and this branch yields -90 + 45
                // = -45.
                alpha = -90 - alpha;
            } else
            {
                // Example: player at (-1, -1) gives x = y = 1 and Atan = 45 degrees, and this
                // branch keeps 90 - 45 = 45. An x of exactly zero also lands here.
                alpha = 90 - alpha;
            }

            //shoot bullet
            if (timeCounter == fireRate)
            {
                // Exact equality works because Update assigns fireRate just before this call on
                // the frame the countdown goes negative, so one bullet spawns per refill.
                GameObject mybullet = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
                mybullet.GetComponent<shootBullet>().spawnPoint = firePoint.transform.position;
                mybullet.GetComponent<shootBullet>().targetPoint = targetPoint.transform.position;
                mybullet.GetComponent<shootBullet>().speed = projectileSpeed;
                mybullet.GetComponent<shootBullet>().accuracy = accuracy;
                mybullet.GetComponent<bullet>().damage = damage;
                mybullet.GetComponent<bullet>().shooterTag = "Enemy";

                // Volume falls linearly with distance: 5 units away gives (20 - 5) / 20 = 0.75,
                // and 20 or more units is clamped to silence.
                audiovolume = (20 - myGameManager.playerDistance(gameObject.transform.position)) / 20;
                if (audiovolume < 0) { audiovolume = 0f; }
                audioManager.Play("enemy-shoot1", audiovolume);
                
            } //shoot bullet

            //move the gun
            //test for edgecases, set back to 0
            if (alpha < -120 )
            {
                alpha += 360;
            }
            if (alpha > 120 || alpha < -120)
            {
                // A far negative angle wrapped upward by 360 still lands above 120, so both
                // out-of-range cases reach this reset. Because the timer is zeroed every frame,
                // the sweep factor stays 0 and the gun holds its current angle.
                lerpTimer = 0;
            }

            if (lerpTimer == 0)
            {
                curAlpha = gun.transform.localEulerAngles.z;
            }
            lerpTimerPercentage = lerpTimer / lerpTimerMax;
            gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(curAlpha, alpha, lerpTimerPercentage));
            
            if (Mathf.Abs(Mathf.DeltaAngle(gun.transform.localEulerAngles.z, alpha)) < 1)
            {
                // Once the gun is within a degree of the target, the sweep restarts, so the next
                // frame captures a fresh start angle and follows a moving player.
                lerpTimer = 0;
            }

            timeCounter -= Time.deltaTime;

            
        } //gun follows player

    } //shootDirected

    //Armor move tower
    void towerArmor()
    {
        // State changes are allowed only after the last open or close animation has run for a
        // second.
        if (animationTimer > 1)
        {
            if (playerCheck.GetComponent<colliderCheck>().bPlayer)
            {
                //random chance to open tower
                if (!bOpen && openCheckTimer > 0.5f)
                {
                    // Checked every half second while closed. Random.Range over ints excludes the
                    // max, so the values 0 to 2 give a one-in-three chance to open.
                    if (Random.Range(0, 3) == 0)
                    {
                        //Open tower
                        bOpen = true;
                        animationTimer = 0;
                    }
                    openCheckTimer = 0;
                }

                if (bOpen && openCheckTimer > 1)
                {
                    //Random chance close tower
                    if (Random.Range(0, 6) == 0)
                    {
                        // Checked every second while open: the values 0 to 5 give a one-in-six
                        // chance to close.
                        bOpen = false;
                        animationTimer = 0;
                    }
                    openCheckTimer = 0;
                }
                openCheckTimer += Time.deltaTime;

            } else
            {
                //close tower with no player
                if (bOpen)
                {
                    bOpen = false;
                    openCheckTimer = 0;
                    animationTimer = 0;
                }
            }
        }

        if (bOpen)
        {
            animator.SetBool("open", true);

            //move gun
            if (animationTimer == 0)
            {
                curAlpha = gun.transform.localEulerAngles.z;
            }

            if (animationTimer > 0.2f && animationTimer < 0.8f)
            {
                // Between 0.2 and 0.8 seconds the gun slides from local x 0.6 to 0 and turns back
                // to angle 0.
                gun.transform.localPosition = new Vector3(Mathf.Lerp(0.6f, 0f, (animationTimer - 0.2f) / 0.6f), 0f, 0f);
                gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(curAlpha, 0f, (animationTimer - 0.2f) / 0.6f));
            }

            //collider switch
            if (animationTimer > 0.5f)
            {
                enemyCollider.enabled = true;
                groundCollider.enabled = false;
            }

            //shooter
            if (animationTimer > 1)
            {
                bReadyToShoot = true;
            }

            if (animationTimer < 1f)
            {
                // Held at zero during the animation so the first aim sweep after opening starts
                // from the gun's rest angle.
                lerpTimer = 0;
            }


        } else
        {
            bReadyToShoot = false;
            //move gun
            if (animationTimer == 0)
            {
                curAlpha = gun.transform.localEulerAngles.z;
            }

            if (animationTimer < 0.6f )
            {
                gun.transform.localPosition = new Vector3(Mathf.Lerp(0f, 0.6f, (animationTimer) / 0.6f), 0f, 0f);
                gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(curAlpha, 0f, (animationTimer) / 0.6f));
            }

            //switch animator
            if (animationTimer > 0.2f)
            {
                animator.SetBool("open", false);

                enemyCollider.enabled = false;
                groundCollider.enabled = true;
            }

            if (animationTimer < 1f)
            {
                lerpTimer = 0;
            }
        }

        animationTimer += Time.deltaTime;
    } //towerArmor

    //other
    void Start()
    {
        //my values
        audioManager = AudioManager.instance;

        // Armored towers start just below fireRate, so their first shot waits about 1.9 seconds of
        // aiming. An unarmored tower starts at 0 and fires on the frame after its countdown first
        // goes negative.
        if (bArmored)
        { timeCounter = fireRate - 0.1f; }
    }
    void Update()
    {
        //performance

        if (myGameManager.playerDistance(gameObject.transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        if (timeCounter < 0)
        {
            timeCounter = fireRate;
        }


        if (bArmored)
        {
            towerArmor();
            if (bReadyToShoot)
            {
                shootDirected();
            }
        } else
        {
            shootDirected();
        }

        lerpTimer += Time.deltaTime;
    }
}
