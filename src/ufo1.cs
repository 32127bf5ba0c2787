/*
 * Moves a flying enemy. While the player is inside playerTrigger, it chases a delayed copy of the
 * player's x position and fires its laser on a cycle. Otherwise it drifts left and right at
 * random. Update decides the horizontal move. FixedUpdate tilts the body, adjusts height toward a
 * random hover height using a downward raycast, and then applies move through MovePosition. Side,
 * top and bottom colliderCheck triggers stop motion into ground or other enemies.
 */
using System.Collections.Generic;
using UnityEngine;

public class ufo1 : MonoBehaviour
{
    public GameObject laser;
    public GameObject triggerLeft;
    public GameObject triggerRight;
    public GameObject triggerTop;
    public GameObject triggerBot;
    public GameObject playerTrigger;
    public gameManager myGameManager;

    private Rigidbody2D thisRigidbody;
    private Vector3 move;
    private float speed = 10f;
    private float direction = -1f;
    private float rndMoveTimer;
    private float operatingHeight;
    private float laserDuration = 6f;
    private float laserCooldown = 2f;
    /// <summary>
    /// Starting at 8 means the first laser shot comes after about 1 s of the player being in range,
    /// because it needs more than 9.
    /// </summary>
    private float laserTimer = 8f;
    /// <summary>
    /// A two-entry queue of recent player x values. The ufo aims at the older entry, so it trails
    /// the player slightly.
    /// </summary>
    private List<float> prevPosX = new List<float>();
    private float playerPosX;
    private float posTimer = 0f;

    //rotates the ufo
    private void rotateUFO()
    {
        // The tilt in degrees equals −move.x. Moving right at 5 units/s tilts it −5°.
        transform.rotation = Quaternion.Euler(0f, 0f, (move.x / 10f * 10f * -1f));
    }

    //controls the height of the ufo
    private void adjustHeight()
    {
        //get dist from ground
        RaycastHit2D hitDown = Physics2D.Raycast(transform.position, -transform.up, 50f, LayerMask.GetMask("Ground"));

        // Within ±0.25 of operatingHeight, or when the 50-unit ray hits nothing on the Ground
        // layer, move.y is not changed here. It keeps its last value until Update's next new
        // Vector3 resets it to 0.
        if (hitDown)
        {
            if (hitDown.distance > operatingHeight + .25f)
            {
                if (!(triggerBot.GetComponent<colliderCheck>().bGround || triggerBot.GetComponent<colliderCheck>().bEnemy))
                {
                    // The return skips the climb check, so descending wins whenever it is allowed.
                    move.y = -20f * Time.fixedDeltaTime;
                    return;
                }
            }

            if (hitDown.distance < operatingHeight - .25f)
            {
                if (!(triggerTop.GetComponent<colliderCheck>().bGround || triggerTop.GetComponent<colliderCheck>().bEnemy))
                {
                    move.y = 20f * Time.fixedDeltaTime;
                }
            }
        }
    }

    //calculates moves if chasing player
    private void chasePlayer()
    {

        // Every 0.01 s a new player x is queued and the oldest dropped, so the target lags about
        // one sample behind.
        playerPosX = prevPosX[0];
        posTimer += Time.deltaTime;

        if (posTimer > 0.01f)
        {
            prevPosX.Add(myGameManager.playerPos.x);
            prevPosX.Remove(prevPosX[0]);

            posTimer = 0f;
        }
        

        // Horizontal speed is proportional to the gap. A player 4 units to the left gives move.x
        // −4, which is 4 units/s once FixedUpdate scales it.
        move = new Vector3(playerPosX - transform.position.x, 0f, 0f);

        // Only ground, not enemies, stops the chase on the left or right.
        if (move.x < 0f && triggerLeft.GetComponent<colliderCheck>().bGround)
        {
            move.x = 0f;
        }
        else if (move.x > 0f && triggerRight.GetComponent<colliderCheck>().bGround)
        {
            move.x = 0f;
        }
    }

    //moves the ufo randomly
    private void moveRnd()
    {
        float curSpeed;

        // Speed eases in from 0 to 10 × direction over the first 2 s, then eases back to 0 during
        // the next 1 s. At 3 s Update picks a new direction.
        if (rndMoveTimer < 2f)
        {
            curSpeed = globalFunctions.EaseInQuart(0f, speed * direction, rndMoveTimer / 2f);
        }
        else
        {
            curSpeed = globalFunctions.EaseOutQuart(speed * direction, 0f, (rndMoveTimer - 2f) / 1f);
        }
        move = new Vector3(curSpeed, 0f, 0f);

        // Hitting ground or an enemy on the side it is moving toward reverses the direction and
        // restarts the ease-in.
        if ((direction == -1f && (triggerLeft.GetComponent<colliderCheck>().bGround || triggerLeft.GetComponent<colliderCheck>().bEnemy)) ||
            (direction == 1f && (triggerRight.GetComponent<colliderCheck>().bGround || triggerRight.GetComponent<colliderCheck>().bEnemy)))
        {
            rndMoveTimer = 0f;
            direction *= -1f;
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        //set the time the laser is shooting
        this.laser.GetComponent<laser>().shootingTime = laserDuration;

        thisRigidbody = GetComponent<Rigidbody2D>();
        // Each ufo hovers at its own random height, between 5 and 10 units above ground.
        operatingHeight = Random.Range(5f, 10f);
        playerPosX = this.transform.position.x;

        //add prevPos to previous Positions
        for(int i = 0; i < 2; i ++)
        {
            prevPosX.Add(playerPosX);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //check for other distand to player or if game is paused
        if (myGameManager.playerDistance(this.transform.position) > 100f || myGameManager.isPaused)
        {
            return;
        }

        //check if the player is in this trigger
        if (this.playerTrigger.GetComponent<colliderCheck>().bPlayer)
        {
            chasePlayer();

            // A new shot starts once more than 9 s have passed: 6 s firing, 2 s cooldown and 1 s
            // extra. laserTimer only advances while the player is in range.
            if (laserTimer > laserDuration + laserCooldown + 1f)
            {
                this.laser.GetComponent<laser>().bStartShooting = true;
                laserTimer = 0f;
            }

            laserTimer += Time.deltaTime;
        }
        else
        {
            if (rndMoveTimer > 3f)
            {
                // The integer Range returns 0 or 1, so left and right are equally likely.
                if (Random.Range(0, 2) >= 1)
                {
                    direction = -1f;
                }
                else
                {
                    direction = 1f;
                }
                rndMoveTimer = 0f;
            }
            moveRnd();
            rndMoveTimer += Time.deltaTime;
        }
    }

    //for physics calculations
    private void FixedUpdate()
    {
        //check for other distand to player or if game is paused
        if (myGameManager.playerDistance(this.transform.position) > 100f || myGameManager.isPaused)
        {
            return;
        }

        rotateUFO();
        adjustHeight();
        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
