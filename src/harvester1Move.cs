/*
 * Patrols a ground enemy left and right, turning at ledges or obstacles, and speeds it up when it
 * is hit or sees the player. Update watches enemyHP and the playerCheck to set the boost flags;
 * FixedUpdate turns them into a velocity in moveX and moves the Rigidbody2D. Touching the player
 * while frontCheck reports them deals damage and pushes the player once per contact.
 */
using UnityEngine;

public class harvester1Move : MonoBehaviour
{
    public GameObject enemy;
    public GameObject groundCheck;
    public GameObject frontCheck;
    public GameObject playerCheck;
    public gameManager myGameManager;

    // Rigidbody
    private Rigidbody2D thisRigidbody;
    private float damage = 10;
    /// <summary>
    /// Last seen curHealth; Update compares against it to spot a hit, then overwrites it, so each
    /// change counts once.
    /// </summary>
    private float health;

    private Vector3 move;
    private float speed = 5;
    private float boostedSpeed = 15;
    private float direction = -1;
    private bool boostedPlayer = false;
    private bool boostedFlee = false;
    private bool boostedTimer = false;
    private float boostTimer;
    private float boostTimerMax = 0.5f;
    private float lerpTimer; 
    private float lerpTimerMax = 0.25f;
    private float lerpTimerPercentage;

    private Vector3 pushForce = new Vector3(30, 20, 0);
    private bool bPushPlayer = false;

    void moveX()
    {
        if (groundCheck.GetComponent<groundCheck>().bTurn || frontCheck.GetComponent<frontCheck>().bTurn)
        {
            // The scale takes the old direction before it flips, so after a turn scale.x is the
            // negative of the new direction, e.g. moving -1 turns to 1 with scale -1.
            gameObject.transform.localScale = new Vector3(direction, 1, 1);
            direction *= -1;
        }

        // Increase movement speed after losing health
        if (boostedFlee || boostedPlayer)
        {
            // Speed ramps from 5 to 15 over lerpTimerMax (0.25 s) and then holds, since Lerp
            // clamps; lerpTimer resets only on a step with no boost active.
            lerpTimerPercentage = lerpTimer / lerpTimerMax;
            move.x = direction * Mathf.Lerp(speed, boostedSpeed, lerpTimerPercentage);
            lerpTimer += Time.fixedDeltaTime;
        }
        else 
        {
            move.x = direction * speed;
            lerpTimer = 0;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // frontCheck for player, apply damage when player is colliding
        if (frontCheck.GetComponent<frontCheck>().bPlayer && !bPushPlayer && collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<playerHP>().setHP(-1 * damage, false);

            // Pushes the player along the direction of travel: moving left (-1) gives (-30, 20,
            // 0), moving right gives (30, 20, 0).
            if (direction == -1)
            {
                collision.gameObject.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x * -1, pushForce.y, pushForce.z));
            } else
            {
                collision.gameObject.GetComponent<playercontroller>().pushPlayer(pushForce);
            }

            // Blocks further hits until the player leaves the collision and OnCollisionExit2D
            // clears the flag.
            bPushPlayer = true;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            bPushPlayer = false;
        }
    }

    // Use this for initialization
    void Start()
    {

        thisRigidbody = GetComponent<Rigidbody2D>();
        // Full health to compare with, so the first frame counts no hit.
        health = enemy.GetComponent<enemyHP>().health;
    }

    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        // Player boost: check health
        if (enemy.GetComponent<enemyHP>().curHealth != health)
        {
            // Any change in curHealth, up or down, starts or restarts the 0.5 s flee boost.
            boostedFlee = true;
            boostedTimer = true;
            boostTimer = 0;
        }

        if (boostedTimer)
        {
            // The flag clears on the first frame after boostTimer passes boostTimerMax; a new hit
            // before then resets the timer and extends the boost.
            if (boostTimer > boostTimerMax)
            {
                boostedFlee = false;
                boostedTimer = false;
            }
            boostTimer += Time.deltaTime;
        }

        health = enemy.GetComponent<enemyHP>().curHealth;

        // Player boost: playerCheck
        boostedPlayer = playerCheck.GetComponent<playerCheck>().bPlayerDetected;
    }

    void FixedUpdate()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        // A dead enemy stops moving, though Update keeps tracking boosts.
        if (enemy.GetComponent<enemyHP>().curHealth <= 0)
        {
            return;
        }

        this.moveX();

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
