/*
 * Runs a two-phase boss that picks a random action each time the previous one finishes, and moves
 * it sideways through its rigidbody. Update waits until the player is inside bossContainer and the
 * game is not paused. It then chooses an action whenever newAction is set, calls that action's
 * method every frame, and records health for heal. The action methods share timer, directionCount,
 * bTurn and bulletCount, and each one ends by setting newAction and resetting the counters it
 * used, so the next action starts from zero. FixedUpdate applies move, and the collision handlers
 * hurt and push the player during the moving actions.
 */
using UnityEngine;
using UnityEngine.Events;

public class paladin1 : MonoBehaviour
{
    public GameObject bossContainer;
    public GameObject paladin;
    public Sprite paladin2;
    public GameObject gun;
    public GameObject firePoint;
    public GameObject targetPoint;
    public GameObject bullet;
    public gameManager myGameManager;

    // Collider
    public GameObject groundCheck;
    public GameObject frontCheck;

    private Rigidbody2D thisRigidbody;
    /// <summary>
    /// This starts true, so the first active Update picks an action.
    /// </summary>
    private bool newAction = true;
    private string phase;
    /// <summary>
    /// OnCollisionEnter2D also reads this. It keeps the last action until the next Update picks a
    /// new one.
    /// </summary>
    private int action;
    private int[] possibleActions;
    private bool bPushPlayer;
    //Movement 
    private float direction = -1.0f;
    private float speed = 30.0f;
    private Vector3 move;

    //Stuff
    private float collisionDamage = 10f;
    private float fireDamage = 10f;
    private int directionCount;
    private float timer;
    private bool bTurn;
    private float stopTimer;
    private float pastHealth;
    private float fireRate = 0.25f;
    private float projectileSpeed = 15f;
    private float accuracy = 5f;
    private bool phase2;
    /// <summary>
    /// This knock-back is applied on contact. Its x is negated while direction is -1, so the player
    /// is pushed the way the boss is travelling.
    /// </summary>
    private Vector3 pushForce = new Vector3(20f, 30, 0);

    private Vector3 explosionPositionRnd;
    private Vector2 gameObjectSize;
    private float audiovolume;
    private AudioManager audioManager;
    private int bulletCount;
    private float lerpTimerMax = 3f;
    private float alpha;
    private float curAlpha;
    private bool firstActivation = true;

    /// <summary>
    /// Runs back and forth, turning at each ground or front check. After the second turn the boss
    /// keeps going for stopTimer, a random 1 to 3 s, unless another edge comes first, then stands
    /// for 1 s before the action ends.
    /// </summary>
    private void chargeLeftRight()
    {
        if (directionCount < 3)
        {
            // bTurn holds off another turn for 0.5 s, while a check may still report the edge.
            if ((groundCheck.GetComponent<groundCheck>().bTurn || frontCheck.GetComponent<frontCheck>().bTurn) && bTurn == false)
            {
                bTurn = true;
                gameObject.transform.localScale = new Vector3(direction, 1, 1);
                direction *= -1;
                timer = 0;
                directionCount++;
                stopTimer = Random.Range(1f, lerpTimerMax);
            }

            // Every ramp computes Lerp(0, speed, timer / lerpTimerMax), so speed builds linearly
            // over 3 s. At speed 30, 1.5 s after a turn move.x is 15.
            move.x = direction * Mathf.Lerp(0, speed, timer / lerpTimerMax);

            if (timer > 0.5f)
            {
                bTurn = false;
            }
            if (directionCount == 2 && timer > stopTimer)
            {
                directionCount = 3;
                timer = 0;
            }
        }
        if (directionCount == 3)
        {
            move.x = 0;
            if (timer > 1)
            {
                newAction = true;
                directionCount = 0;
                timer = 0;
                bTurn = false;
            }
        }
        timer += Time.deltaTime;
    }
    /// <summary>
    /// Reverses direction on its first frame, ramps up for 1 s and then stands for 1 s. The ramp
    /// reaches a third of speed: 10 at speed 30, or 15 at 45. Any ground or front check ends the
    /// action at once with move.x at 0.
    /// </summary>
    private void reposition()
    {
        if (groundCheck.GetComponent<groundCheck>().bTurn || frontCheck.GetComponent<frontCheck>().bTurn)
        {
            move.x = 0;
            newAction = true;
            directionCount = 0;
            timer = 0;
            bTurn = false;
            return;
        }

        if (directionCount == 0)
        {
            directionCount = 1;
            gameObject.transform.localScale = new Vector3(direction, 1, 1);
            direction *= -1;
            timer = 0;
        }
        if (directionCount == 1)
        {
            move.x = direction * Mathf.Lerp(0, speed, timer / lerpTimerMax);

            if (timer > 1f)
            {
                directionCount = 2;
                timer = 0;
            }
        }       
        
        if (directionCount == 2)
        {
            move.x = 0;
            if (timer > 1)
            {
                newAction = true;
                directionCount = 0;
                timer = 0;
                bTurn = false;
            }
        }
        timer += Time.deltaTime;
    }
    /// <summary>
    /// Fires 16 shots 0.25 s apart, aiming the gun 13° further back for each one: 0, -13, and so on
    /// down to -195. Each frame the gun turns from the angle read at the last shot toward that
    /// target over one fire interval.
    /// </summary>
    private void shootCircle()
    {
        if (bulletCount < 16 && timer > fireRate)
        {
            timer = 0;
            alpha = -13*bulletCount;
            curAlpha = gun.transform.localEulerAngles.z;

            bulletCount++;
            GameObject newBullet = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
            newBullet.GetComponent<shootBullet>().spawnPoint = firePoint.transform.position;
            newBullet.GetComponent<shootBullet>().targetPoint = targetPoint.transform.position;
            newBullet.GetComponent<shootBullet>().speed = projectileSpeed;
            newBullet.GetComponent<shootBullet>().accuracy = accuracy;
            newBullet.GetComponent<bullet>().damage = fireDamage;
            newBullet.GetComponent<bullet>().shooterTag = "Enemy";
            audiovolume = (20 - myGameManager.playerDistance(this.transform.position)) / 20;
            if (audiovolume < 0)
            {
                audiovolume = 0;
            }
            audioManager.Play("enemy-shoot1", audiovolume);
        }

        // This runs in the same frame as the 16th shot. The value 17 marks the wind-down: the gun
        // swings from -180 back to 0 within 0.25 s, and the action ends after 1.5 s.
        if (bulletCount == 16)
        {
            timer = 0;
            bulletCount++;
            alpha = 0;
            curAlpha = -180;
        }
        if (bulletCount == 17 && timer > 1.5f)
        {
            newAction = true;
            bulletCount = 0;
            timer = 0;
            curAlpha = 0;
        }

        gun.transform.localRotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(curAlpha, alpha, timer / fireRate));
        timer += Time.deltaTime;
    }

    /// <summary>
    /// Sets direction to -1 if it was positive, and turns the gun toward the player. It fires three
    /// shots 0.25 s apart, then brings the gun back to 0 and ends once 1.5 s pass without a shot.
    /// </summary>
    private void shootTarget()
    {
        if (bTurn == false)
        {
            bTurn = true;
            if (direction > 0)
            {
                gameObject.transform.localScale = new Vector3(direction, 1, 1);
                direction *= -1;
            }
        }

        //Point track player
        Vector3 gunPos = firePoint.transform.position;
        Vector3 playerPos = myGameManager.playerPos;

        float alfaX = gunPos.x - playerPos.x;
        float alfaY = gunPos.y - playerPos.y;
        // Atan of x/y is converted to degrees by 57.29578 (180/π) and then shifted by quadrant. A
        // player 10 left and 10 below the fire point gives 90 - 45 = 45; one 10 left and 10 above
        // gives -90 - (-45) = -45. When the player is level with the fire point, the float
        // division yields ±infinity, and the result is 0 if the player is to the left, 180 if to
        // the right.
        alpha = Mathf.Atan(alfaX / alfaY);
        alpha *= 57.29578f;
        if (alfaX < 0 && alfaY < 0)
        {
            alpha = -90 - alpha;
        }
        else if (alfaX < 0 && alfaY > 0)
        {
            alpha = 90 - alpha;
        }
        else if (alfaX > 0 && alfaY < 0)
        {
            alpha = -90 - alpha;
        }
        else
        {
            alpha = 90 - alpha;
        }
        // curAlpha is read again every frame, so each frame the gun closes a fraction of the
        // remaining gap rather than making a fixed sweep.
        curAlpha = gun.transform.localEulerAngles.z;

        if (bulletCount >= 3)
        {
            alpha = 0;
        }

        gun.transform.localRotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(curAlpha, alpha, timer / 1.5f));
        if (bulletCount < 3 && timer > fireRate)
        {
            bulletCount++;
            timer = 0;
            GameObject newBullet = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
             newBullet.GetComponent<shootBullet>().spawnPoint = firePoint.transform.position;
            newBullet.GetComponent<shootBullet>().targetPoint = targetPoint.transform.position;
            newBullet.GetComponent<shootBullet>().speed = projectileSpeed;
            newBullet.GetComponent<shootBullet>().accuracy = accuracy;
            newBullet.GetComponent<bullet>().damage = fireDamage;
            newBullet.GetComponent<bullet>().shooterTag = "Enemy";
            audiovolume = (20 - myGameManager.playerDistance(this.transform.position)) / 20;
            if (audiovolume < 0)
            {
                audiovolume = 0;
            }
            audioManager.Play("enemy-shoot1", audiovolume);
        }
        if (timer > 1.5f)
        {
            newAction = true;
            bulletCount = 0;
            timer = 0;
            bTurn = false;
        }
        timer += Time.deltaTime;
    }

    /// <summary>
    /// Keeps the current direction rather than turning toward the player. An edge check stops the
    /// boss, ends the action and reverses direction for later moves. This action is offered only in
    /// phase 2, where speed is 45, so the 2 s ramp reaches 30.
    /// </summary>
    private void chargePlayer()
    {
        if (groundCheck.GetComponent<groundCheck>().bTurn || frontCheck.GetComponent<frontCheck>().bTurn)
        {
            move.x = 0;
            newAction = true;
            directionCount = 0;
            timer = 0;
            bTurn = false;
            gameObject.transform.localScale = new Vector3(direction, 1, 1);
            direction *= -1;
        }

        // The charge runs for 2 s (or until a ground or front check), then the boss stops for 1 s.
        if (directionCount == 0)
        {
            move.x = direction * Mathf.Lerp(0, speed, timer / lerpTimerMax);

            if (timer > 2f)
            {
                directionCount = 1;
                timer = 0;
            }
        }

        if (directionCount == 1)
        {
            move.x = 0;
            if (timer > 1)
            {
                newAction = true;
                directionCount = 0;
                timer = 0;
                bTurn = false;
            }
        }
        timer += Time.deltaTime;
    }

    /// <summary>
    /// Heals every 0.5 s until the boss takes a hit or reaches a third of its maximum health, then
    /// waits 1 s. A hit shows as health below pastHealth from the previous frame. The heals
    /// themselves only raise health, so they never end the loop early.
    /// </summary>
    private void heal()
    {   
        if (bTurn == false)
        {
            if (timer > 0.5f)
            {
                timer = 0;
                paladin.GetComponent<enemyHP>().healEnemy(5);
            }

            if (paladin.GetComponent<enemyHP>().curHealth < pastHealth)
            {
                bTurn = true;
                timer = 0;
            }

            if(paladin.GetComponent<enemyHP>().curHealth >= paladin.GetComponent<enemyHP>().health/3)
            {
                bTurn = true;
                timer = 0;
            }
        }
        if (bTurn == true && timer > 1)
        {
            newAction = true;
            bTurn = false;
            timer = 0;
        }
        timer += Time.deltaTime;
    }

    /// <summary>
    /// Like shootCircle, shootTarget and heal, this writes no move. The boss stays still during
    /// these actions because every moving action leaves move.x at 0 when it ends.
    /// </summary>
    private void idle()
    {
        if (timer > 0.5f)
        {
            newAction = true;
            timer = 0;
        }
        timer += Time.deltaTime;
    }

    /// <summary>
    /// Runs once, guarded by phase2. It spawns 9 explosions within half the sprite's scaled size
    /// around the boss, hides the gun, swaps the sprite, and raises speed from 30 to 45 for every
    /// later ramp.
    /// </summary>
    private void triggerPhase2()
    {
        phase2 = true;


        if (paladin.GetComponent<enemyHP>().explosion != null)
        {
            for (int i = 0; i < 9; i++)
            {
                gameObjectSize = new Vector2(paladin.GetComponent<SpriteRenderer>().size.x * this.transform.localScale.x,
                    paladin.GetComponent<SpriteRenderer>().size.y * this.transform.localScale.y);
                gameObjectSize /= 2;
                explosionPositionRnd = this.transform.position;
                explosionPositionRnd.x += Random.Range(-1f * gameObjectSize.x, gameObjectSize.x);
                explosionPositionRnd.y += Random.Range(-1f * gameObjectSize.y, gameObjectSize.y);
                Instantiate(paladin.GetComponent<enemyHP>().explosion, explosionPositionRnd, Quaternion.Euler(0, 0, Random.Range(0f,
                    360f)));
            }
        }
        audiovolume = (20 - myGameManager.playerDistance(this.transform.position)) / 20;
        if (audiovolume < 0)
        {
            audiovolume = 0;
        }
        audioManager.Play("explosion1", audiovolume);

        gun.SetActive(false);
        paladin.GetComponent<SpriteRenderer>().sprite = paladin2;
        speed = 45;
    }
    /// <summary>
    /// Only the moving actions 1, 2 and 5 hurt on contact. bPushPlayer allows one hit per contact,
    /// until the player's collision ends.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(action == 1 || action == 2 || action == 5)
        {
            if (frontCheck.GetComponent<frontCheck>().bPlayer == true && bPushPlayer == false && collision.gameObject.tag == "Player")
            {
                collision.gameObject.GetComponent<playerHP>().setHP(-1f * collisionDamage, false);
                if (direction == -1)
                {
                    collision.gameObject.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x * -1, pushForce.y, pushForce.z));
                }
                else
                {
                    collision.gameObject.GetComponent<playercontroller>().pushPlayer(pushForce);
                }

                bPushPlayer = true;
            }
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
        audioManager = AudioManager.instance;
    }
    void Update()
    {
        if (bossContainer.GetComponent<colliderCheck>().bPlayer == false || myGameManager.isPaused == true)
        {
            return;
        }

        if (firstActivation)
        {
            myGameManager.tooltips.Add("Boss Paladin");
            firstActivation = false;
        }

        //new Action
        if (newAction == true)
        {
            newAction = false;

            //phase1
            if (paladin.GetComponent<enemyHP>().curHealth > paladin.GetComponent<enemyHP>().health / 3 && phase2 == false)
                {
                phase = "1";
            }
            else
            {
                phase = "2";

                if (phase2 == false)
                {
                    triggerPhase2();
                }
            }

            if (phase == "1")
            {
                possibleActions = new int[] { 1, 2, 3, 4, 7 };
            }
            else
            {
                possibleActions = new int[] { 1, 2, 5, 6, 7 };
            }
            // Random.Range with int arguments excludes 5, so each of the five listed actions is
            // equally likely. shootCircle and shootTarget appear only in phase 1; chargePlayer and
            // heal appear only in phase 2.
            action = possibleActions[Random.Range(0, 5)];
        }

        if (action == 1)
        {
            chargeLeftRight();
        }
        else if (action == 2)
        {
            reposition();
        }
        else if (action == 3)
        {
            shootCircle();
        }
        else if (action == 4)
        {
            shootTarget();
        }
        else if (action == 5)
        {
            chargePlayer();
        }
        else if (action == 6)
        {
            heal();
        }
        else if (action == 7)
        {
            idle();
        }
        // This is recorded after the action runs, so heal can spot damage taken since the previous
        // frame.
        pastHealth = paladin.GetComponent<enemyHP>().curHealth;
    }
    void FixedUpdate()
    {

        //Do movement
        if (bossContainer.GetComponent<colliderCheck>().bPlayer == false || myGameManager.isPaused == true)
        {
            return;
        }

        if (paladin.GetComponent<enemyHP>().curHealth <= 0)  //not do anything if the enemy is dead
        {
            return;
        }

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
