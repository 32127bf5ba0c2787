/*
 * Drives a boss that, while its container trigger reports the player and the game is not paused,
 * shuffles left and right, leans into its motion, sometimes drops a child unit and fires ten-shot
 * bursts that alternate between two guns. Update runs moveQueen and shoot, which set the shared
 * move and rotation fields and spawn bullets, and then advances the timers. FixedUpdate applies
 * move and rotation. checkDistance fills lockLeft and lockRight, which both choose the direction
 * and scale the speed, so the boss slows to a stop near walls. Start must seed the angle histories
 * that rotateGuns reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class queen1 : MonoBehaviour
{
    public GameObject[] firePoints = new GameObject[2];
    public GameObject[] targetPoints = new GameObject[2];
    public GameObject bossContainer;
    public GameObject queen;
    public GameObject bullet;
    public GameObject spawn;
    public GameObject queenchild;
    public GameObject gunLeft;
    public GameObject gunRight;

    private Vector3 directionLeft = new Vector3(-1f, 0f, 0f);
    private Vector3 directionRight = new Vector3(1f, 0f, 0f);
    /// <summary>
    /// Speed factors from 0 (wall closer than 3.5 units) to 1 (no wall within 7.5 units); only
    /// checkDistance writes them.
    /// </summary>
    private float lockLeft = 1f;
    private float lockRight = 1f;
    private float direction = 1f;

    private float speed = 10f;

    public gameManager myGameManager;

    //movement
    private Vector3 move = new Vector3(0f, 0f, 0f);
    private float rotation;
    private float moveLimit;
    private float rotationLimit = 10f;

    //timers
    private float timer;
    private float shootTimer;
    private float shootTimerMax;
    private float fireTimer;
    private float rotateTimerMax = 0.1f;
    private float rotateTimer;
    private float aimTimer;

    //rotation of the cannons
    private List<float> anglesLeft = new List<float>();
    private List<float> anglesRight = new List<float>();
    private float curAngle;

    //counters
    private int shootCounter;
    private int shootDirection;

    //bullet stats
    private float damage = 10f;
    private float projectileSpeed = 15f;

    //internal
    private Rigidbody2D thisRigidbody;

    private bool firstActivation = true;
    private AudioManager audioManager;
    float audiovolume;

    //bullet inaccuracy
    private float accuracy;

    /// <summary>
    /// Maps the Ground distance on each side to a factor: 0 below 3.5, rising linearly up to 7.5,
    /// then 1. Example: a wall 5.5 units to the left gives (5.5 - 3.5) / 4 = 0.5. If no Ground is
    /// hit within 100 units, that side keeps its previous value.
    /// </summary>
    private void checkDistance()
    {
        if(Physics2D.Raycast(transform.position, directionLeft, 100f, LayerMask.GetMask("Ground")))
        {
            RaycastHit2D hitLeft = Physics2D.Raycast(transform.position, directionLeft, 100f, LayerMask.GetMask("Ground"));
            if(hitLeft.distance < 3.5f)
            {
                lockLeft = 0f;
            }
            else if(hitLeft.distance < 3.5f + 4f)
            {
                lockLeft = (hitLeft.distance - 3.5f) / 4f;
            }
            else
            {
                lockLeft = 1f;
            }
        }
        if (Physics2D.Raycast(transform.position, directionRight, 100f, LayerMask.GetMask("Ground")))
        {
            RaycastHit2D hitRight = Physics2D.Raycast(transform.position, directionRight, 100f, LayerMask.GetMask("Ground"));
            if (hitRight.distance < 3.5f)
            {
                lockRight = 0f;
            }
            else if (hitRight.distance < 3.5f + 4f)
            {
                lockRight = (hitRight.distance - 3.5f) / 4f;
            }
            else
            {
                lockRight = 1f;
            }
        }

    }

    /// <summary>
    /// Moves away from a side that is already slowing the boss. Left is checked first, so the boss
    /// heads right when both factors are below 1. Otherwise Random.Range(0, 2) returns 0 or 1 with
    /// even odds.
    /// </summary>
    private void setDirection()
    {
        if(lockLeft < 1f)
        {
            direction = 1f;
        }
        else if(lockRight < 1f)
        {
            direction = -1f;
        }
        else if(UnityEngine.Random.Range(0, 2) > 0)
        {
            direction = 1f;
        }
        else
        {
            direction = -1f;
        }
    }

    private void moveQueen()
    {
        // Ending a leg restarts timer and, half the time, drops a child unit.
        if (timer > moveLimit)
        {
            timer = 0f;
            if (UnityEngine.Random.Range(0, 2) > 0)
            {
                spawnChild();
            }
        }

        // Update adds deltaTime only after this call, so timer is exactly 0 on the first active
        // frame and on the frame a leg ends; that is when a new direction and a 2–3 s leg length
        // are chosen.
        if(timer == 0f)
        {
            setDirection();
            moveLimit = UnityEngine.Random.Range(2f, 3f);
        }

        checkDistance();

        // Speed and tilt use the factor of the side being moved toward, and the tilt leans against
        // the motion. Example: heading right with lockRight 0.5 gives move.x = 5 and rotation = -5
        // degrees.
        if (direction < 0f)
        {
            move = new Vector3(speed * lockLeft * direction, 0, 0f);
            rotation = rotationLimit * lockLeft * direction * (-1f);
        }
        else
        {
            move = new Vector3(speed * lockRight * direction, 0, 0f);
            rotation = rotationLimit * lockRight * direction * (-1f);
        }

        // The easing runs from 0 over the first second and back over the last second. Because legs
        // last at least 2 s, the two windows never overlap.
        if(timer < 1f)
        {
            move.x = globalFunctions.EaseOutCubic(0f, move.x, timer / 1f);
            rotation = globalFunctions.EaseOutCubic(0f, rotation, timer / 1f);
        }
        else if(timer > moveLimit - 1f)
        {
            move.x = globalFunctions.EaseInCubic(0f, move.x, (moveLimit - timer) / 1f);
            rotation = globalFunctions.EaseInCubic(0f, rotation, (moveLimit - timer) / 1f);
        }
    }

    private void spawnChild()
    {
        Instantiate(queenchild, spawn.transform.position, spawn.transform.rotation);
    }

    private void shoot()
    {
        // This reset must come before the next check, so that the same frame picks a new wait and
        // a new starting gun.
        if(shootCounter > 9)
        {
            fireTimer = 0f;
            shootTimer = 0f;
            aimTimer = 0f;
            shootCounter = 0;
        }

        if(shootTimer == 0f)
        {
            shootTimerMax = UnityEngine.Random.Range(1.5f, 2.5f);
            // Either gun may open the burst; later increments taken % 2 alternate between the two
            // guns.
            shootDirection = UnityEngine.Random.Range(0, 2);
        }

        if(shootTimer > shootTimerMax)
        {
            rotateGuns();

            if(aimTimer < 0.5f)
            {
                aimTimer += Time.deltaTime;
                return;
            }

            // fireTimer is 0 after a reset, so the first shot comes 0.25 s after the 0.5 s aim
            // phase.
            if(fireTimer > 0.25f)
            {
                GameObject shotProjectile = Instantiate(bullet, firePoints[shootDirection % 2].transform.position, firePoints[shootDirection % 2].transform.rotation);
                shotProjectile.GetComponent<shootBullet>().spawnPoint = firePoints[shootDirection % 2].transform.position;
                shotProjectile.GetComponent<shootBullet>().targetPoint = targetPoints[shootDirection % 2].transform.position;
                shotProjectile.GetComponent<shootBullet>().speed = projectileSpeed;
                shotProjectile.GetComponent<shootBullet>().accuracy = accuracy;
                shotProjectile.GetComponent<bullet>().damage = damage;
                shotProjectile.GetComponent<bullet>().shooterTag = "Enemy";

                //Make this enemy attack sound from distance
                audiovolume = (20f - myGameManager.playerDistance(transform.position)) / 20f;
                if (audiovolume < 0)
                {
                    audiovolume = 0;
                }
                audioManager.Play("enemy-shoot1", audiovolume);

                shootDirection++;
                shootCounter++;
                fireTimer = 0f;
            }

            fireTimer += Time.deltaTime;
        }
    }

    private void rotateGuns()
    {
        Vector3 origin;
        Vector3 target;
        float rotation;

        float rotX;
        float rotY;

        target = myGameManager.playerPos;

        for (int i = 0; i < 2; i++)
        {
            origin = firePoints[i].transform.position;

            rotX = origin.x - target.x;
            rotY = origin.y - target.y;
            // Angle in degrees from the horizontal offset over the vertical offset.
            rotation = Mathf.Atan(rotX / rotY);
            rotation *= 180f / Mathf.PI;

            // When the player is above a gun, the aim is pinned to 60 or -60 degrees by side. When
            // the player is below, the Atan result is negated.
            if (rotX < 0f && rotY < 0f) //up right
            {
                rotation = 60f;
            }
            else if (rotX < 0f && rotY > 0f) //down right
            {
                rotation = 0f - rotation;
            }
            else if (rotX > 0f && rotY < 0f) //up left
            {
                rotation = -60f;

            }
            else
            {
                rotation = 0f - rotation;
            }

            // Limits per gun: left from -60 to 45, right from -45 to 60. So a player above and to
            // the right leaves the left gun at 45.
            if (i == 0)
            {
                //sets left gun
                if (rotation < -60f)
                {
                    rotation = -60f;
                }
                else if (rotation > 45f)
                {
                    rotation = 45f;
                }

                // The freshly clamped rotation reaches the gun only through the history.
                gunLeft.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(anglesLeft[0], anglesLeft[1], (rotateTimer / rotateTimerMax)));
            }
            else
            {
                //sets right gun
                if (rotation < -45f)
                {
                    rotation = -45f;
                }
                else if (rotation > 60f)
                {
                    rotation = 60f;
                }

                gunRight.transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(anglesRight[0], anglesRight[1], (rotateTimer / rotateTimerMax)));
            }

            // Both guns share rotateTimer, and it grows on each loop pass, which is twice per
            // frame. The history that gets the new sample is the one whose pass pushes the timer
            // over the limit.
            rotateTimer += Time.deltaTime;

            if (rotateTimer > rotateTimerMax)
            {
                if (i == 0)
                {
                    // Append, drop the oldest, then average the middle with the newest. Example:
                    // [0, 0, 0] with a new aim of 40 becomes [0, 0, 40], then [0, 20, 40].
                    anglesLeft.Add(rotation);
                    anglesLeft.Remove(anglesLeft[0]);
                    anglesLeft[1] = anglesLeft[1] * 0.5f + anglesLeft[2] * 0.5f;
                }
                else
                {
                    anglesRight.Add(rotation);
                    anglesRight.Remove(anglesRight[0]);
                    anglesRight[1] = anglesRight[1] * 0.5f + anglesRight[2] * 0.5f;
                }

                rotateTimer = 0f;

            }
        }
    }

    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        audioManager = AudioManager.instance;

        // Both histories are seeded from the left gun's angle; rotateGuns reads indices 0 to 2.
        curAngle = gunLeft.transform.localEulerAngles.z;

        anglesLeft = new List<float>();
        anglesRight = new List<float>();
        for(int i = 0; i < 3; i++)
        {
            anglesLeft.Add(curAngle);
            anglesRight.Add(curAngle);
        }
    }

    void Update()
    {
        // The same gate is used in FixedUpdate.
        if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused)
        {
            return;
        }

        if (firstActivation)
        {
            myGameManager.tooltips.Add("Boss Queen");
            firstActivation = false;
        }
        moveQueen();
        shoot();

        timer += Time.deltaTime;
        shootTimer += Time.deltaTime;
    }

    private void FixedUpdate()
    {
        if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused)
        {
            return;
        }

        // move is a per-second velocity, so it is scaled by the fixed step.
        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
        transform.rotation = Quaternion.Euler(0f, 0f, rotation);
    }
}
