/*
 * Runs a laser turret's timed firing cycle and moves an aiming target that trails the player's
 * horizontal position. Start gives both lasers the same 2 s shooting time and seeds a three-sample
 * history of the player's x. While the player is inside playerTrigger, Update steps through
 * waiting, charging, shooting and discharging, turning the arm with eased rotations and starting
 * both lasers during the charge. Outside the trigger, while paused, or with the player over 100
 * units away, the timer and the target stay frozen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;

public class laserTrebuchet1 : MonoBehaviour
{
    public GameObject arm;
    public GameObject laserArm;
    public GameObject playerTrigger;
    public GameObject playerTarget;
    public GameObject laserTarget;
    public gameManager myGameManager;
    private string mode = "waiting";
    private float timer;
    private float laserDuration = 2;
    private List<float> prevPosX = new List<float>();
    private Vector3 playerPos;
    private float posTimer;

    void Start()
    {
        laserArm.GetComponent<laser>().shootingTime = laserDuration;
        laserTarget.GetComponent<laser>().shootingTime = laserDuration;
        playerPos = playerTarget.transform.position;

        // Three equal samples give the lerp below valid indices from the first frame, and a target
        // that starts out still.
        for (int i = 0; i < 3; i++)
        {
            prevPosX.Add(playerPos.x);
        }
    }
    void Update()
    {
        if (myGameManager.playerDistance(this.transform.position) > 100 || myGameManager.isPaused == true)
        {
            return;
        }

        if (playerTrigger.GetComponent<colliderCheck>().bPlayer == true) 
        {
            // At most one stage changes per frame, because the transitions form an else-if chain
            // and each one resets timer.
            if (mode == "shooting" && timer > 3)
            {
                mode = "discharging";
                timer = 0;
            }
            else if (mode == "discharging" && timer > 3)
            {
                mode = "waiting";
                timer = 0;
            }
            else if (mode == "waiting" && timer > 1)
            {
                mode = "charging";
                timer = 0;
            }
            else if (mode == "charging" && timer > 1.25f)
            {
                mode = "shooting";
                timer = 0;
            }

            if (mode == "discharging")
            {
                arm.transform.localRotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(0, 90, 
                    globalFunctions.EaseInOutQuad(0, 1, timer / 3)));
            }
            else if (mode == "charging")
            {
                arm.transform.localRotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(90, 0, 
                    globalFunctions.EaseInQuart(0, 1, timer / 1.25f)));

                // The lasers start 0.5 s into the 1.25 s charge, which is 0.75 s before the mode
                // becomes shooting.
                if (timer > 0.5f)
                {
                    laserArm.GetComponent<laser>().bStartShooting = true;
                    laserTarget.GetComponent<laser>().bStartShooting = true;
                }
            }

            //target is lagging behind
            playerPos.x = Mathf.Lerp(prevPosX[0], prevPosX[1], posTimer / 0.05f);

            // Every 0.05 s the newest player x is appended and the oldest is dropped. The lerp
            // runs between the two oldest of three samples, so the target trails by roughly 0.05
            // to 0.1 s. Only x changes; y and z keep the target's starting values.
            posTimer += Time.deltaTime;
            if (posTimer > 0.05f)
            {
                prevPosX.Add(myGameManager.playerPos.x);
                prevPosX.Remove(prevPosX[0]);
                posTimer = 0;
            }

            

            playerTarget.transform.position = playerPos;
            timer += Time.deltaTime;
        }
    }
}
