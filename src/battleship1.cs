/*
 * Runs a hovering boss ship that follows the player on a delay, carries two gun towers and lands
 * when both are destroyed. Update drives two string state machines, one for the towers and one for
 * the ship, and writes a velocity into shipPos that FixedUpdate applies through the rigidbody.
 * While flying, x speed is read from a four-sample delay line of clamped player offsets, and
 * height is held near 12 units above the ground by raycast. When both towers are gone it lands,
 * waits, rebuilds the towers and takes off again. Side pusher zones knock the player away at
 * random intervals, and a jet swing runs just before each push.
 */
using System.Collections.Generic;
using UnityEngine;

public class battleship1 : MonoBehaviour
{
    public GameObject checkRight;
    public GameObject checkLeft;
    public GameObject tower;
    public GameObject towerSpawnRight;
    public GameObject towerSpawnLeft;

    public GameObject playerPusherRight;
    public GameObject playerPusherLeft;

    public GameObject jetRight;
    public GameObject jetLeft;

    public bool active = false;
    public gameManager myGameManager;

    Rigidbody2D thisRigidbody;

    GameObject towerRight;
    GameObject towerLeft;

    float towerAnimTimer = 0;

    /// <summary>
    /// Ship phases: flying, landing and starting, in that cycle.
    /// </summary>
    string bossState = "flying";

    /// <summary>
    /// Tower phases: spawn, anim, activate, then shooting, which does nothing until starting sets
    /// spawn again.
    /// </summary>
    string towerState = "spawn";

    /// <summary>
    /// Velocity in units per second, not a position; FixedUpdate multiplies it by the physics step.
    /// </summary>
    Vector3 shipPos;
    float speedX = 7.5f;
    float speedY = 2.5f;
    float rcMaxDistance = 50.0f;

    /// <summary>
    /// Delay line of x speeds. Each new sample is appended and index 0 is the oldest, so movement
    /// lags about 0.4 seconds behind the player.
    /// </summary>
    List<float> prevPosX = new List<float>();
    float posTimer;
    float flyingTimer;
    float landingTimer;
    float startingTimer;

    /// <summary>
    /// Push to the right and slightly down; the left pusher mirrors x.
    /// </summary>
    Vector3 pushForce = new Vector3(35.0f, -5.0f, 0.0f);
    float pushTimer = 0;
    /// <summary>
    /// Seconds between pushes, rolled again from 0.5 to 2.5 after each push.
    /// </summary>
    float pushLimit;
    GameObject player;

    bool rotateJetRight;
    bool rotateJetLeft;

    float rotateJetRightTimer;
    float rotateJetLeftTimer;

    // Start is called before the first frame update
    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();

        shipPos = new Vector3(0.0f, 0.0f, 0.0f);
        // Seeds four entries so that index 0 exists on the first flying frame and the lag length
        // stays fixed at four.
        for (int i = 0; i < 4; i++) {
            prevPosX.Add(shipPos.x);
        }
        player = GameObject.FindWithTag("Player");
        pushLimit = Random.Range(0.5f, 2.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (myGameManager.playerDistance(gameObject.transform.position) > 100.0f || myGameManager.isPaused || !active) { return; }

        if (active) {
            switch (towerState) {
                case "spawn":
                    // Towers are parented to the spawn points, so the positions set next are local
                    // to those points.
                    towerRight = Instantiate(tower, towerSpawnRight.transform);
                    towerLeft = Instantiate(tower, towerSpawnLeft.transform);

                    towerRight.transform.localPosition = new Vector3(0, 1.2f, 0);
                    towerLeft.transform.localPosition = new Vector3(0, 1.2f, 0);

                    towerState = "anim";
                    break;
                case "anim":
                    // Either tower may be destroyed mid-animation, so each is checked before use.
                    if (towerRight) {
                        // Slides the tower down from 1.2 to -0.6 in local y over 1.5 seconds; at
                        // 0.75 seconds it sits at 0.3.
                        towerRight.transform.localPosition = new Vector3(0, Mathf.Lerp(1.2f, -0.6f, towerAnimTimer / 1.5f), 0);
                    }

                    if (towerLeft) {
                        towerLeft.transform.localPosition = new Vector3(0, Mathf.Lerp(1.2f, -0.6f, towerAnimTimer / 1.5f), 0);
                    }

                    if (towerAnimTimer >= 1.5f) {
                        towerState = "activate";
                        towerAnimTimer = 0.0f;
                    }
                    
                    towerAnimTimer += Time.deltaTime;
                    break;
                case "activate":
                    if (towerRight) {
                        // Setting this flag is what lets the tower's own Update start aiming and
                        // firing.
                        towerRight.GetComponent<battleshiptower1>().active = true;
                    }

                    if (towerLeft) {
                        towerLeft.GetComponent<battleshiptower1>().active = true;
                    }

                    towerState = "shooting";
                    break;
                default:
                    break;
            }

            switch (bossState) {
                case "flying":
                    // The speed used is the oldest sample, not the current offset.
                    shipPos.x = prevPosX[0];
                    posTimer += Time.deltaTime;
                    if (posTimer > 0.1f) {
                        // The offset is clamped to plus or minus speedX and used directly as
                        // speed. A player 20 units right gives 7.5 units per second; 3 units right
                        // gives 3.
                        float playerDiffX = myGameManager.playerPos.x - transform.position.x;
                        if (playerDiffX < 0.0f) {
                            if (playerDiffX < speedX * -1.0f) { playerDiffX = speedX * -1.0f; }
                        } else {
                            if (playerDiffX > speedX) { playerDiffX = speedX; }
                        }
                        prevPosX.Add(playerDiffX);
                        // Remove by value deletes the first matching entry, which is the element
                        // at index 0 itself.
                        prevPosX.Remove(prevPosX[0]);
                        posTimer = 0.0f; 
                    }

                    // A blocked side only cancels motion toward that side, so the ship can still
                    // move away from the wall.
                    if (checkRight.GetComponent<colliderCheck>().bGround || checkRight.GetComponent<colliderCheck>().bEnemy) {
                        if (shipPos.x > 0) { shipPos.x = 0.0f; }
                    }

                    if (checkLeft.GetComponent<colliderCheck>().bGround || checkLeft.GetComponent<colliderCheck>().bEnemy) { 
                        if (shipPos.x < 0) { shipPos.x = 0.0f; }
                    }

                    // If the ray finds no ground within 50 units, shipPos.y keeps its previous
                    // value.
                    if (Physics2D.Raycast(transform.position, -transform.up, rcMaxDistance, LayerMask.GetMask("Ground"))) {
                        RaycastHit2D hitInfoY = Physics2D.Raycast(transform.position, -transform.up, rcMaxDistance, LayerMask.GetMask("Ground"));
                        // Climbs below 12 units and sinks above 12.1, with a dead band between.
                        // Lerp clamps at 1, so vertical speed ramps from 0 to 2.5 over the first
                        // second of flying; at 0.5 seconds it is 1.25.
                        if (hitInfoY.distance < 12.0f) {
                            shipPos.y = Mathf.Lerp(0.0f, 1.0f * speedY, flyingTimer / 1f);
                        } else if (hitInfoY.distance > 12.1f) {
                            shipPos.y = Mathf.Lerp(0.0f, -1.0f * speedY, flyingTimer / 1f);
                        } else {
                            shipPos.y = 0.0f;
                        }
                    }

                    // Destroyed objects compare as false, so this fires once both towers are gone.
                    if (!towerRight && !towerLeft) {
                        bossState = "landing";
                        landingTimer = 0.0f;
                    }

                    flyingTimer += Time.deltaTime;
                    break;
                case "landing":
                    // The delay line is not updated here, so x eases from its last frozen sample
                    // to zero over the first second of landing.
                    shipPos.x = Mathf.Lerp(prevPosX[0], 0.0f, landingTimer / 1f);

                    if (Physics2D.Raycast(transform.position, -transform.up, rcMaxDistance, LayerMask.GetMask("Ground"))) {
                        RaycastHit2D hitInfoY = Physics2D.Raycast(transform.position, -transform.up, rcMaxDistance, LayerMask.GetMask("Ground"));
                        // Sinks until the ground is within 5.5 units, ramping down to 2.5 units
                        // per second.
                        if (hitInfoY.distance > 5.5f) {
                            shipPos.y = Mathf.Lerp(0.0f, -1.0f * speedY, landingTimer / 1f);
                        } else {
                            shipPos.y = 0.0f;
                        }
                    }

                    // The ship stays landed for five seconds. By then the lerp above has finished,
                    // so shipPos.x is already zero.
                    if (landingTimer > 5) {
                        bossState = "starting";
                        startingTimer = 0.0f;
                        // Refills the delay line with the landed speed, so flying starts again
                        // from rest and not from the samples taken before the landing.
                        for (int i = 0; i < 4; i++) {
                            prevPosX[i] = shipPos.x;
                        }
                    }
                    landingTimer += Time.deltaTime;
                    break;
                case "starting":
                    if (Physics2D.Raycast(transform.position, -transform.up, rcMaxDistance, LayerMask.GetMask("Ground"))) {
                        RaycastHit2D hitInfoY = Physics2D.Raycast(transform.position, -transform.up, rcMaxDistance, LayerMask.GetMask("Ground"));
                        if (hitInfoY.distance < 12.0f) {
                            shipPos.y = Mathf.Lerp(0.0f, 1.0f * speedY, startingTimer / 1f);
                        } else if (hitInfoY.distance > 12.1f) {
                            shipPos.y = Mathf.Lerp(0.0f, -1.0f * speedY, startingTimer / 1f);
                        } else {
                            shipPos.y = 0.0f;
                        }
                    }

                    // After one second the towers are rebuilt. Setting spawn makes the next Update
                    // create them, and once they exist this condition stops firing again.
                    if (startingTimer > 1.0f && !towerRight && !towerLeft) {
                        towerState = "spawn";
                    }

                    // Take-off lasts three seconds. The hover logic is the same as in flying,
                    // ramped by startingTimer.
                    if (startingTimer > 3.0f) {
                        bossState = "flying";
                        flyingTimer = 0.0f;
                    }
                    
                    startingTimer += Time.deltaTime;
                    break;
                default:
                    break;
            }

            // The push timer only advances while the player stands in a pusher zone and the ship
            // is not landing.
            if (playerPusherRight.GetComponent<colliderCheck>().bPlayer || playerPusherLeft.GetComponent<colliderCheck>().bPlayer) {
                if (bossState != "landing") {
                    // Starts the jet swing 0.15 seconds before the push, so the swing peaks as the
                    // push lands.
                    if (pushTimer > pushLimit - 0.15f) {
                        // If the player is in both zones, the right side wins.
                        if (playerPusherRight.GetComponent<colliderCheck>().bPlayer) {
                            rotateJetRight = true;
                        } else if (playerPusherLeft.GetComponent<colliderCheck>().bPlayer) {
                            rotateJetLeft = true;
                        }
                    }

                    if (pushTimer > pushLimit) {
                        pushTimer = 0.0f;
                        pushLimit = Random.Range(0.5f, 2.5f);
                        if (playerPusherRight.GetComponent<colliderCheck>().bPlayer) {
                            player.GetComponent<playercontroller>().pushPlayer(pushForce);
                        } else if (playerPusherLeft.GetComponent<colliderCheck>().bPlayer) {
                            // Same force mirrored in x for the left side.
                            player.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x * -1.0f, pushForce.y, pushForce.z));
                        }
                    }
                    pushTimer += Time.deltaTime;
                }
            }

            if (rotateJetRight) {
                // The jet swings from -30 to -100 degrees over 0.15 seconds and back over the next
                // 0.15, then the flag clears. At 0.075 seconds it is at -65.
                if (rotateJetRightTimer > 0.3f) {
                    rotateJetRight = false;
                    rotateJetRightTimer = 0.0f;
                }

                if (rotateJetRightTimer < 0.15f) {
                    jetRight.transform.rotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(-30.0f, -100.0f, rotateJetRightTimer / 0.15f));
                } else {
                    jetRight.transform.rotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(-100.0f, -30.0f, (rotateJetRightTimer - 0.15f) / 0.15f));
                }

                rotateJetRightTimer += Time.deltaTime;

            }

            // The left jet mirrors the right one with positive angles, from 30 to 100 degrees and
            // back.
            if (rotateJetLeft) {
                if (rotateJetLeftTimer > 0.3f) {
                    rotateJetLeft = false;
                    rotateJetLeftTimer = 0.0f;
                }

                if (rotateJetLeftTimer < 0.15f) {
                    jetLeft.transform.rotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(30.0f, 100.0f, rotateJetLeftTimer / 0.15f));
                } else {
                    jetLeft.transform.rotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(100.0f, 30.0f, (rotateJetLeftTimer - 0.15f) / 0.15f));
                }

                rotateJetLeftTimer += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Uses the same distance, pause and active gate as Update, so the ship freezes completely when
    /// Update is skipped.
    /// </summary>
    void FixedUpdate() {
        if (myGameManager.playerDistance(gameObject.transform.position) > 100.0f || myGameManager.isPaused || !active) { return; }
        thisRigidbody.MovePosition(transform.position + shipPos * Time.fixedDeltaTime);
    }
}
