/*
 * Runs a stationary boss with two independent random schedules plus a periodic spawner. When
 * bNewAction is set, Update draws a new attack and repetition count. It then calls the matching
 * routine every frame, and the routine uses timer and internAction to step through its shots until
 * it sets bNewAction again. The rotation schedule works the same way with bNewRotation and
 * timerRotation, writing curRotationSpeed, which FixedUpdate applies as a z rotation. Capsules
 * drop from above every ten seconds, and nothing advances while the player is outside the parent's
 * check zone or the game is paused.
 */
using UnityEngine;

public class star1 : MonoBehaviour
{
    //start
    //stats
    //fight
    bool bNewAction = true;
    /// <summary>
    /// Repetitions for the current attack, redrawn with each action as 1 to 3.
    /// </summary>
    int repetitionsMax = 1;
    float fireDamage = 10;
    float projectileSpeed = 15;
    float accuracy;

    bool bNewRotation = true;
    /// <summary>
    /// Base rotation per physics step in degrees; the fast pattern doubles it.
    /// </summary>
    float rotationSpeed = 0.5f;
    //GameObjects
    public GameObject bossContainer;
    public GameObject bullet;
    public GameObject[] laser;
    public GameObject[] firePoint;
    public GameObject[] targetPoint;
    public GameObject capsule;
    
    //script Connections
    public gameManager myGameManager;

    bool firstActivation = true;
    //functions
    //fight
    float timer = 0;
    int action; //randomize
    /// <summary>
    /// Index of the next shot within one repetition. Each routine advances it as it fires, so each
    /// step runs only once per repetition.
    /// </summary>
    int internAction;
    int repetitionsCount;

    //shooting patter
    string direction;
    /// <summary>
    /// Spawns a bullet at the given fire point, aimed at the matching target point. firePoint and
    /// targetPoint are indexed in parallel, and the routines use indices 0 to 3.
    /// </summary>
    void shoot(int number = 0)
    {
        GameObject mybullet = Instantiate(bullet, firePoint[number].transform.position, firePoint[number].transform.rotation);
        mybullet.GetComponent<shootBullet>().spawnPoint = firePoint[number].transform.position;
        mybullet.GetComponent<shootBullet>().targetPoint = targetPoint[number].transform.position;
        mybullet.GetComponent<shootBullet>().speed = projectileSpeed;
        mybullet.GetComponent<shootBullet>().accuracy = accuracy;
        mybullet.GetComponent<bullet>().damage = fireDamage;
        mybullet.GetComponent<bullet>().shooterTag = "Enemy";
    }

    //Actions
    // 0 & 1 every direction
    // 2 & 3 cycle
    // 4 & 5 pause
    // 6 & 7 diagonal
    // 8 laser every direction
    // 9 laser diagonal

    void shootEveryDirection(int repetitions = 1)
    {
        // Each repetition fires one burst and waits 0.75 s.
        if (timer > 0.75f)
        {
            // After 0.75 seconds a repetition is counted and the sub-step is reset, so the next
            // frame with a positive timer fires again. Three repetitions take about 2.25 seconds.
            repetitionsCount++;
            timer = 0;
            internAction = 0;
        } else if (timer > 0f && internAction == 0)
        {
            internAction++;
            for (int i = 0; i < 4; i++)
            {
                shoot(i);
            }
        }

        if (repetitionsCount >= repetitions)
        {
            bNewAction = true;
        }
    }

    void shootCycle(int repetitions = 1)
    {
        // Each 1.5-second repetition fires point 0, then the other points one at a time 0.2
        // seconds apart. The chain tests later steps first, but only the step matching
        // internAction can fire, so at most one shot goes out per frame.
        if (timer > 1.5f)
        {
            repetitionsCount++;
            timer = 0;
            internAction = 0;
        } else if (timer > 0.6f && internAction == 3)
        {
            internAction++;
            if (direction == "right")
            {
                shoot(3);
            } else
            {
                shoot(1);
            }
        }else if (timer > 0.4f && internAction == 2)
        {
            internAction++;
            shoot(2);
        }else if (timer > 0.2f && internAction == 1)
        {
            internAction++;
            if (direction == "right")
            {
                shoot(1);
            }
            else
            {
                shoot(3);
            }
        }
        else if (timer > 0f && internAction == 0)
        {
            internAction++;

            // The sweep direction is chosen per repetition: right fires 0, 1, 2, 3 and left fires
            // 0, 3, 2, 1.
            if (Random.Range(0f, 1f) > 0.5)
            {
                direction = "right";
            } else
            {
                direction = "left";
            }

            shoot(0);
        }

        if (repetitionsCount >= repetitions)
        {
            bNewAction = true;
        }
    }

    void shootPause()
    {
        // Fires nothing for half a second.
        if (timer > 0.5f)
        {
            bNewAction = true;
        }
    }

    void shootDiagonal(int repetitions = 1)
    {
        if (timer > 0.5f)
        {
            repetitionsCount++;
            timer = 0;
            internAction = 0;
        }
        else if (internAction == 0)
        {
            // Fires on the first frame of each half-second repetition, even with timer at 0. It
            // uses either points 0 and 2 or points 1 and 3, chosen anew each time.
            internAction++;
            if (Random.Range(0, 2) > 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    shoot(i * 2);
                }
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    shoot(i * 2 + 1);
                }
            }
            
        }

        if (repetitionsCount >= repetitions)
        {
            bNewAction = true;
        }
    }

    void laserEveryDirection()
    {
        if (timer > 4f)
        {
            bNewAction = true;
        }
        else if (timer > 0f && internAction == 0)
        {
            internAction++;
            // Random.Range over ints excludes 13, so the lasers run 4 to 12 quarter seconds, that
            // is 1 to 3 seconds. All four share one duration, while the action itself lasts 4
            // seconds.
            float shootingtime = 0.25f * Random.Range(4, 13);
            for(int i = 0; i < 4; i++)
            {
                laser[i].GetComponent<laser>().shootingTime = shootingtime;
                laser[i].GetComponent<laser>().bStartShooting = true;
            }
        }
    }

    void laserDiagonal()
    {

        if (timer > 4f)
        {
            bNewAction = true;
        }
        else if (timer > 0f && internAction == 0)
        {
            internAction++;
            // Fires lasers 0 and 2 or lasers 1 and 3, each for 3 seconds.
            if (Random.Range(0, 2) > 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    
                    laser[i * 2].GetComponent<laser>().shootingTime = 3f;
                    laser[i * 2].GetComponent<laser>().bStartShooting = true;
                }
                
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    laser[i * 2 + 1].GetComponent<laser>().shootingTime = 3f;
                    laser[i * 2 + 1].GetComponent<laser>().bStartShooting = true;
                }
            }

            
        }
    }

    //rotation variables
    float timerRotation = 0f;
    int rotationAction; //randomize
    float rotationDurationRnd;
    int rotationDirection;
    float curRotationSpeed;
    //Rotation
    // 0 pause 1s - 3s
    // 1 rotation slow 5s - 20s
    // 2 rotatation fast 5s - 15s
    // 3 rotation switch 10s

    void rotateSlow(float duration = 2f)
    {
        // Ramps up over the first second, holds, then ramps down over the last second; the
        // last-second test comes first, so it wins if the windows overlap. Example with duration
        // 8: speed rises to rotationSpeed from 0 to 1 s, holds from 1 to 7 s, and falls to 0 from
        // 7 to 8 s.
        if (timerRotation > duration)
        {
            bNewRotation = true;
        }
        else if (timerRotation >= duration - 1)
        {
            curRotationSpeed = Mathf.Lerp(rotationSpeed, 0, (timerRotation - (duration - 1f)) / 1f);
        }else if (timerRotation <= 1)
        {
            curRotationSpeed = Mathf.Lerp(0, rotationSpeed, (timerRotation) / 1f);
        }
        else
        {
            curRotationSpeed = rotationSpeed;
        }

        // Direction 1 makes the rotation negative; direction 0 keeps it positive.
        if (rotationDirection > 0)
        {
            curRotationSpeed *= -1f;
        }
    }

    void rotateFast(float duration = 2f)
    {
        // Same ramp shape as rotateSlow, at twice the speed.
        if (timerRotation > duration)
        {
            bNewRotation = true;
        }
        else if (timerRotation >= duration - 1)
        {
            curRotationSpeed = Mathf.Lerp(rotationSpeed * 2, 0, (timerRotation - (duration - 1f)) / 1f);
        }
        else if (timerRotation <= 1)
        {
            curRotationSpeed = Mathf.Lerp(0, rotationSpeed * 2, (timerRotation) / 1f);
        }
        else
        {
            curRotationSpeed = rotationSpeed * 2;
        }


        if (rotationDirection > 0)
        {
            curRotationSpeed *= -1f;
        }
    }

    void rotatePause(float duration = 2f)
    {
        // Speed was zeroed when this pattern was picked, so the boss stands still until the
        // duration ends.
        if (timerRotation > duration)
        {
            bNewRotation = true;
        }
    }

    void rotateSwitch(float duration = 10f)
    {
        // Splits the pattern into five two-second segments. Each segment ramps up over 0.5
        // seconds, holds, then ramps down over 0.5 seconds, and the sign alternates between
        // segments. Only the last segment uses duration, so the segment boundaries fit the default
        // of 10.
        if (timerRotation > duration)
        {
            bNewRotation = true;
        }
        else if (timerRotation > 8f)
        {
            if (timerRotation > duration - 0.5f)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0, (timerRotation - (duration - 0.5f)) / 0.5f);
            }
            else if (timerRotation < 8.5f)
            {
                curRotationSpeed = Mathf.Lerp(0, rotationSpeed, (timerRotation - 8f) / 0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }

            if (rotationDirection > 0)
            {
                curRotationSpeed *= -1f;
            }
        }
        else if(timerRotation > 6f)
        {
            if (timerRotation > 7.5f)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0, (timerRotation - (7.5f)) / 0.5f);
            }
            else if (timerRotation < 6.5f)
            {
                curRotationSpeed = Mathf.Lerp(0, rotationSpeed, (timerRotation - 6f) / 0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }

            // This segment and the one from 2 to 4 seconds invert the sign test. With direction 0,
            // the segments run positive, negative, positive, negative, positive.
            if (rotationDirection < 1)
            {
                curRotationSpeed *= -1f;
            }
        }
        else if (timerRotation > 4f)
        {
            if (timerRotation > 5.5f)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0, (timerRotation - (5.5f)) / 0.5f);
            }
            else if (timerRotation < 4.5f)
            {
                curRotationSpeed = Mathf.Lerp(0, rotationSpeed, (timerRotation - 4f) / 0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }

            if (rotationDirection > 0)
            {
                curRotationSpeed *= -1f;
            }
        }
        else if (timerRotation > 2f)
        {
            if (timerRotation > 3.5f)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0, (timerRotation - (3.5f)) / 0.5f);
            }
            else if (timerRotation < 2.5f)
            {
                curRotationSpeed = Mathf.Lerp(0, rotationSpeed, (timerRotation - 2f) / 0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }

            if (rotationDirection < 1)
            {
                curRotationSpeed *= -1f;
            }
        }
        else
        {
            if (timerRotation > 1.5f)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0, (timerRotation - (1.5f)) / 0.5f);
            }
            else if (timerRotation < 0.5f)
            {
                curRotationSpeed = Mathf.Lerp(0, rotationSpeed, (timerRotation) / 0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }

            if (rotationDirection > 0)
            {
                curRotationSpeed *= -1f;
            }
        }
    }
    //spawn capsules
    float timerCapsuleSpawn = 0;
    void spawnCapsules()
    {
        // The loop bound is redrawn on every check. The first pass always runs and a second runs
        // only when the draw is 2, so one or two capsules drop.
        for (int i = 0; i < Random.Range(1, 3); i++)
        {
            // The capsule whose index matches rotationDirection lands up to 12 units left of the
            // boss and the other up to 12 units right, both 50 units above it. With two capsules,
            // one falls on each side.
            if (i == rotationDirection)
            {
                Instantiate(capsule, new Vector3(gameObject.transform.position.x + Random.Range(-12f, 0f), gameObject.transform.position.y + 50, 0), new Quaternion(0f, 0f, 0f, 1f));
            }
            else
            {
                Instantiate(capsule, new Vector3(gameObject.transform.position.x + Random.Range(0f, 12f), gameObject.transform.position.y + 50, 0), new Quaternion(0f, 0f, 0f, 1f));
            }

        }
    }    
    void Start()
    {
        // The parent object becomes the container, replacing any value set in the inspector.
        bossContainer = transform.parent.gameObject;
    }
    //performance doesn't matter
    void Update()
    {
        //bossContainer connected difference doesn't matter
        if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused)
        {
            return;
        }

        // Adds the boss tooltip once, on the first frame the player is in range.
        if (firstActivation)
        {
            myGameManager.tooltips.Add("Boss Star");
            firstActivation = false;
        }

        //Actions
        if (bNewAction)
        {
            // Resetting the timer to 0 before the routine runs means routines that test timer > 0
            // fire on the following frame.
            bNewAction = false;
            repetitionsCount = 0;
            timer = 0;
            internAction = 0;
            // Ints exclude the max, so actions run 0 to 9: two values each for the four bullet
            // patterns and one each for the two laser patterns.
            action = Random.Range(0, 10);
            repetitionsMax = Random.Range(1, 4);
        }

        switch (action)
        {
            //shoot every direction
            case 0:
            case 1:
                shootEveryDirection(repetitionsMax);
                break;
            //shoot cycle
            case 2:
            case 3:
                shootCycle(repetitionsMax);
                break;
            //shoot pause
            case 4:
            case 5:
                shootPause();
                break;
            //shoot diagonal
            case 6:
            case 7:
                shootDiagonal(repetitionsMax);
                break;
            //laser every direction
            case 8:
                laserEveryDirection();
                break;
            //laser diagonal
            case 9:
                laserDiagonal();
                break;


        }

        timer += Time.deltaTime;
        

        //Rotation
        if (bNewRotation)
        {
            bNewRotation = false;

            // Zeroed here so every pattern, pause included, starts from rest.
            timerRotation = 0f;
            curRotationSpeed = 0f;
            rotationAction = Random.Range(0, 4);
            rotationDurationRnd = Random.Range(0f, 1f);
            rotationDirection = Random.Range(0, 2);
        }

        switch(rotationAction) {
            // 0 pause 1s - 3s
            case 0:
                // All durations scale with one random fraction: pause 1 to 3 seconds, slow 5 to
                // 20, fast 5 to 15, and switch a fixed 10.
                rotatePause(1f + 2f * rotationDurationRnd);
                break;
            // 1 rotation slow 5s - 20s
            case 1:
                rotateSlow(5f + 15f * rotationDurationRnd);
                break;
            // 2 rotatation fast 5s - 15s
            case 2:
                rotateFast(5f + 10f * rotationDurationRnd);
                break;
            // 3 rotation switch 10s
            case 3:
                rotateSwitch(10f);
                break;
        }

        timerRotation += Time.deltaTime;

        //Spawn capsules
        if (timerCapsuleSpawn > 10)
        {
            // Capsules drop after every ten seconds of active time.
            timerCapsuleSpawn = 0;
            spawnCapsules();
        }
        timerCapsuleSpawn += Time.deltaTime;
    }
    //physics calculation
    private void FixedUpdate()
    {
        //bossContainer connected difference doesn't matter
        if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused)
        {
            return;
        }

        // Rotation runs once per physics step, so curRotationSpeed is degrees per step, not per
        // second.
        gameObject.transform.Rotate (0f, 0f, curRotationSpeed);
    }
}
