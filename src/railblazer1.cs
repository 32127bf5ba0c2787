/*
 * Runs a boss that, while its container trigger reports the player and the game is not paused,
 * keeps picking one of five timed actions: a short reposition, two laser sweeps, a laser that
 * tracks the player, and a rocket run from wall to wall. Update picks an action when newAction is
 * set, resets timer and raises init so the action's first call does its setup, then calls that
 * action every frame. Each action writes the shared move velocity, which FixedUpdate applies, and
 * sets newAction when it finishes. checkLeft and checkRight report walls on either side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class railblazer1 : MonoBehaviour
{
    public GameObject bossContainer;
    public GameObject railblazer;
    public GameObject gun;
    public GameObject firePoint;
    public GameObject laser;
    public GameObject rocketSpawn;
    public GameObject rocket;

    public GameObject checkLeft;
    public GameObject checkRight;

    public gameManager myGameManager;

    //movement
    private float direction = 1f;
    private Rigidbody2D thisRigidbody;


    //behaviour
    private bool newAction = true;

    private int action;

    private float speed = 10f;

    //timers
    private float timer;

    //init
    private bool init;

    //movement
    private Vector3 move;

    //rotation
    private float curAngle;
    private List<float> angles = new List<float>();

    //audio
    private AudioManager audioManager;
    private float audiovolume;

    //laser swipe moving
    private float laserArea;
    /// <summary>
    /// Shared by laserTarget and rocketRain and not reset when an action starts.
    /// </summary>
    private float internTimer;

    //rocket rain
    private string state;

    //first activation
    private bool firstActivation = true;
    /// <summary>
    /// During setup, moves away from a touching wall or else toward a random side. Speed ramps to
    /// half speed over 0.33 s, holds until 0.67 s (Mathf.Lerp clamps its fraction), then falls to 0
    /// by 1 s. Example: at 0.165 s, move.x is 2.5 * direction. Touching a wall in the travel
    /// direction stops the move and ends the action at once.
    /// </summary>
    private void reposition()
    {
        if (init)
        {
            if (checkLeft.GetComponent<colliderCheck>().bGround)
            {
                direction = 1f;
            }
            else if (checkRight.GetComponent<colliderCheck>().bGround)
            {
                direction = -1f;
            }
            else if (UnityEngine.Random.Range(0, 2) == 1)
            {
                direction = 1f;
            }
            else
            {
                direction = -1f;
            }
            init = false;
        }

        if ((direction == -1f && checkLeft.GetComponent<colliderCheck>().bGround) || (direction == 1f && checkRight.GetComponent<colliderCheck>().bGround))
        {
            move = new Vector3(0f, 0f, 0f);
            newAction = true;
        }
        else if(timer >= 0.67f)
        {
            move = new Vector3(Mathf.Lerp(speed / 2f * direction, 0f, (timer - 0.67f) / 0.33f), 0f, 0f);
        }
        else
        {
            move = new Vector3(Mathf.Lerp(0f, speed / 2f * direction, timer / 0.33f), 0f, 0f);
        }

        if (timer > 1f)
        {
            move = new Vector3(0f, 0f, 0f);
            newAction = true;
        }
    }

    /// <summary>
    /// Over 1 s, turns the gun from its current angle to 60 degrees on a random side. Over the next
    /// 2 s, sweeps it to the opposite 60 degrees. It then holds until 4 s.
    /// </summary>
    private void laserSwipe()
    {
        if (init)
        {
            curAngle = gun.transform.localEulerAngles.z;
            // The laser component gets a 2 s shooting time and its start flag is set.
            laser.GetComponent<laser>().shootingTime = 2f;
            laser.GetComponent<laser>().bStartShooting = true;
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                direction = 1f;
            }
            else
            {
                direction = -1f;
            }
            init = false;
        }

        if (timer <= 1f)
        {
            gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(curAngle, 60f * direction, timer));
        }
        else if (timer <= 3f)
        {
            gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(60f * direction, (60f) * direction * (-1f), (timer - 1f) / 2f));
        }

        if (timer > 4f)
        {
            newAction = true;
        }
    }

    /// <summary>
    /// Sweeps a 60-degree arc while driving; laserArea (0, 1 or 2) shifts the arc. Example with
    /// direction 1: area 0 runs from 0 to -60, area 1 from 30 to -30, area 2 from 60 to 0.
    /// </summary>
    private void laserSwipeMoving()
    {
        if (init)
        {
            curAngle = gun.transform.localEulerAngles.z;
            laserArea = UnityEngine.Random.Range(0, 3);
            laser.GetComponent<laser>().shootingTime = 1f;
            laser.GetComponent<laser>().bStartShooting = true;
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                direction = 1f;
            }
            else
            {
                direction = -1f;
            }

            // These wall checks set the direction that is actually used.
            if (checkLeft.GetComponent<colliderCheck>().bGround)
            {
                direction = 1f;
            }
            else if (checkRight.GetComponent<colliderCheck>().bGround)
            {
                direction = -1f;
            }
            else if (UnityEngine.Random.Range(0, 2) == 1)
            {
                direction = 1f;
            }
            else
            {
                direction = -1f;
            }

            init = false;
            }

        if ((direction == -1f && checkLeft.GetComponent<colliderCheck>().bGround) || (direction == 1f && checkRight.GetComponent<colliderCheck>().bGround))
        {
            move = new Vector3(0f, 0f, 0f);
        }
        else if(timer >= 2f)
        {
            move = new Vector3(Mathf.Lerp(speed / 2f * direction, 0f, timer - 2f), 0f, 0f);
        }
        else
        {
            move = new Vector3(Mathf.Lerp(0f, speed / 2f * direction, timer), 0f, 0f);
        }

        if (timer <= 1f)
        {
            gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(curAngle, 30f * laserArea * direction, timer));
        }
        else if (timer <= 2f)
        {
            gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(30f * laserArea * direction, (60f - 30f * laserArea) * direction * (-1f), timer - 1f));
        }

        if (timer > 3f)
        {
            move = new Vector3(0f, 0f, 0f);
            newAction = true;
        }
    }

    /// <summary>
    /// Tracks the player for 4 s. The gun is drawn between the two older entries of a three-sample
    /// history that takes a new aim every 0.1 s.
    /// </summary>
    private void laserTarget()
    {
        Vector3 origin;
        Vector3 target;
        float rotation;

        float rotX;
        float rotY;

        if (init)
        {
            laser.GetComponent<laser>().shootingTime = 2f;
            laser.GetComponent<laser>().bStartShooting = true;
            init = false;
            curAngle = gun.transform.localEulerAngles.z;

            angles = new List<float>();
            for(int i = 0; i < 3; i++)
            {
                angles.Add(curAngle);
            }
        }

        origin = firePoint.transform.position;
        target = myGameManager.playerPos;

        rotX = origin.x - target.x;
        rotY = origin.y - target.y;
        rotation = Mathf.Atan(rotX / rotY);
        rotation *= 180f / Mathf.PI;

        // Above the fire point, the aim is pinned to 45 or -45 by side. Below it, the Atan angle
        // is negated.
        if (rotX < 0f && rotY < 0f)
        {
            rotation = 45f;
        }
        else if (rotX < 0f && rotY > 0f)
        {
            rotation = 0f - rotation;
        }
        else if (rotX > 0f && rotY < 0f)
        {
            rotation = -45f;

        }
        else
        {
            rotation = 0f - rotation;
        }

        gun.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(angles[0], angles[1], internTimer / 0.1f));

        internTimer += Time.deltaTime;

        if (internTimer > 0.1f)
        {
            // There is no averaging here, so the gun moves from the oldest sample toward the
            // middle one.
            angles.Add(rotation);
            angles.Remove(angles[0]);

            internTimer = 0f;
        }

        if (timer > 4f)
        {
            newAction = true;
        }
    }

    /// <summary>
    /// State machine: positioning drives to a wall, shooting drives to the opposite wall while
    /// dropping rockets, finishing backs away and stops, and finished ends the action.
    /// </summary>
    private void rocketRain()
    {
        if (init)
        {
            state = "positioning";

            // Starting against a wall skips positioning and shoots at once, moving away from that
            // wall.
            if (checkLeft.GetComponent<colliderCheck>().bGround)
            {
                direction = 1f;
                state = "shooting";
            }
            else if (checkRight.GetComponent<colliderCheck>().bGround)
            {
                direction = -1f;
                state = "shooting";
            }
            else if (UnityEngine.Random.Range(0, 2) == 1)
            {
                direction = 1f;
            }
            else
            {
                direction = -1f;
            }
            init = false;
        }

        if(state == "positioning")
        {
            // Full speed here is speed, not half of it. The 0.33 s ramp restarts whenever timer is
            // reset at a wall.
            move = new Vector3(Mathf.Lerp(0f, speed * direction, timer / 0.33f), 0f, 0f);

            if(checkLeft.GetComponent<colliderCheck>().bGround && direction == -1f)
            {
                direction = 1f;
                move = new Vector3(0f, 0f, 0f);
                timer = 0f;
                state = "shooting";
            }
            else if(checkRight.GetComponent<colliderCheck>().bGround && direction == 1f)
            {
                direction = -1f;
                move = new Vector3(0f, 0f, 0f);
                timer = 0f;
                state = "shooting";
            }
        }
        else if(state == "shooting")
        {
            move = new Vector3(Mathf.Lerp(0f, speed * direction, timer / 0.33f), 0f, 0f);

            internTimer += Time.deltaTime;
            // One rocket every 0.25 s, aimed 3 units below the boss, carrying the current move as
            // externalForce.
            if(internTimer > 0.25f)
            {
                GameObject shotProjectile = Instantiate(rocket, rocketSpawn.transform.position, Quaternion.Euler(0f, 0f, 0f));
                shotProjectile.GetComponent<rocket>().target = new Vector3(transform.position.x, transform.position.y - 3f, transform.position.z);
                shotProjectile.GetComponent<rocket>().damage = 10f;
                shotProjectile.GetComponent<rocket>().speed = 10f;
                shotProjectile.GetComponent<rocket>().rotationTimer = 0.75f;
                shotProjectile.GetComponent<rocket>().launchDuration = 0.5f;
                shotProjectile.GetComponent<rocket>().externalForce = move;

                internTimer = 0f;
            }

            if (checkLeft.GetComponent<colliderCheck>().bGround && direction == -1f)
            {
                direction = 1f;
                move = new Vector3(0f, 0f, 0f);
                timer = 0f;
                state = "finishing";
            }
            else if (checkRight.GetComponent<colliderCheck>().bGround && direction == 1f)
            {
                direction = -1f;
                move = new Vector3(0f, 0f, 0f);
                timer = 0f;
                state = "finishing";
            }
        }
        else if(state == "finishing")
        {
            // Accelerates away from the wall for 1.5 s, then slows to 0 over 0.5 s; past 2 s the
            // next frame ends the action.
            if(timer < 1.5f)
            {
                move = new Vector3(Mathf.Lerp(0f, speed * direction, timer / 0.33f), 0f, 0f);
            }
            else
            {
                move = new Vector3(Mathf.Lerp(speed * direction, 0f, (timer - 1.5f) / 0.5f), 0f, 0f);
            }

            if(timer > 2f)
            {
                state = "finished";
            }
        }
        else if(state == "finished")
        {
            move = new Vector3(0f, 0f, 0f);
            newAction = true;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        audioManager = AudioManager.instance;
    }

    // Update is called once per frame
    void Update()
    {
        if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused)
        {
            return;
        }

        //the first time this boss is activated
        if (firstActivation)
        {
            myGameManager.tooltips.Add("Boss Railblazer");
            firstActivation = false;
        }

        if (newAction)
        {
            // The integer Range excludes its upper bound, so action is 1 to 5, matching the cases
            // below.
            action = UnityEngine.Random.Range(1, 6);
            timer = 0f;
            newAction = false;
            init = true;
        }

        switch (action)
        {
            case 1:
                reposition();
                break;
            case 2:
                laserSwipe();
                break;
            case 3:
                laserSwipeMoving();
                break;
            case 4:
                laserTarget();
                break;
            case 5:
                rocketRain();
                break;
        }

        // timer advances after the action, so a timer reset inside an action still gets this
        // frame's deltaTime.
        timer += Time.deltaTime;
    }
    private void FixedUpdate()
    {
        if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused)
        {
            return;
        }

        // The boss stops moving once its health reaches 0.
        if(railblazer.GetComponent<enemyHP>().curHealth <= 0f)
        {
            return;
        }

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
