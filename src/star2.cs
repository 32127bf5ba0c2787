/*
 * Drives one rotating boss star once its parent container reports the player and the star is
 * switched on. Each frame it runs two separate random state machines: an attack pattern (bullet
 * volleys from four fire points, lasers, or a pause) and a spin pattern. Update picks a new attack
 * whenever bNewAction is set, resets timer, repetitionsCount and internAction, and calls the
 * matching pattern method. That method steps internAction along and raises bNewAction when it is
 * done. The spin side works the same way with timerRotation and bNewRotation, but its methods only
 * compute curRotationSpeed, which FixedUpdate then applies.
 */
using UnityEngine;

public class star2 : MonoBehaviour
{
    /// <summary>
    /// Set by stars1 after the fade-in; while it is false, both Update and FixedUpdate return at
    /// once.
    /// </summary>
    public bool active;
    public GameObject bossContainer;
    public GameObject bullet;
    public GameObject[] laser;
    /// <summary>
    /// The fire and target points share indices 0 to 3. shoot(i) aims from firePoint[i] toward
    /// targetPoint[i], and the diagonal patterns treat 0 and 2, or 1 and 3, as pairs.
    /// </summary>
    public GameObject[] firePoint;
    public GameObject[] targetPoint;
    public gameManager myGameManager;
    /// <summary>
    /// Seconds since the current attack, or its current repetition, started; reset by Update and at
    /// each repetition.
    /// </summary>
    float timer;
    int action;
    /// <summary>
    /// Step counter inside one repetition. It makes each shot of a pattern fire once even though
    /// the pattern method runs every frame.
    /// </summary>
    int internAction;
    int repetitionsCount;
    /// <summary>
    /// Shot order chosen by shootCycle, either "right" or "left".
    /// </summary>
    string direction;
    bool bNewAction = true;
    int repetitionsMax = 1;
    float accuracy;
    float fireDamage = 10;
    float projectileSpeed = 15;

    float timerRotation;
    bool bNewRotation = true;
    int rotationAction;
    /// <summary>
    /// Random 0 to 1 factor that scales the chosen spin duration in Update.
    /// </summary>
    float rotationDurationRnd;
    /// <summary>
    /// Either 0 or 1; the value 1 negates the speed in the rotate methods, which reverses the spin.
    /// </summary>
    int rotationDirection;
    /// <summary>
    /// Degrees per physics step handed to transform.Rotate in FixedUpdate; 0.5 means 25 degrees per
    /// second at a 0.02 s fixed step.
    /// </summary>
    float curRotationSpeed;
    float rotationSpeed = 0.5f;

    /// <summary>
    /// Spawns one bullet at firePoint[number] and hands its spawn position, target position, speed,
    /// accuracy and damage to the bullet's shootBullet and bullet components. number must be a
    /// valid index in both point arrays.
    /// </summary>
    void shoot(int number = 0)
    {
        GameObject curBullet = Instantiate(bullet, firePoint[number].transform.position, firePoint[number].transform.rotation);
        curBullet.GetComponent<shootBullet>().spawnPoint = firePoint[number].transform.position;
        curBullet.GetComponent<shootBullet>().targetPoint = targetPoint[number].transform.position;
        curBullet.GetComponent<shootBullet>().speed = projectileSpeed;
        curBullet.GetComponent<shootBullet>().accuracy = accuracy;
        curBullet.GetComponent<bullet>().damage = fireDamage;
        curBullet.GetComponent<bullet>().shooterTag = "Enemy";
    }

    /// <summary>
    /// Fires all four points together once per 0.75 s repetition. On the first frame timer is 0, so
    /// the volley waits for the next frame, when timer is above 0. Example with repetitions 2: a
    /// volley near 0 s, count 1 at 0.75 s, a second volley, count 2 at 1.5 s, then bNewAction ends
    /// the attack.
    /// </summary>
    void shootEveryDirection(int repetitions = 1)
    {
        if (timer > 0.75f)
        {
            repetitionsCount += 1;
            timer = 0f;
            internAction = 0;
        }
        else if (timer > 0f && internAction == 0)
        {
            internAction += 1;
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

    /// <summary>
    /// Fires four single shots across a 1.5 s repetition: point 0 at once, then 1 or 3 after 0.2 s,
    /// 2 after 0.4 s, and the other of 1 or 3 after 0.6 s. Each branch also requires the matching
    /// internAction, so the shots come in order, at most one per frame. A long frame that jumps
    /// past several thresholds fires the waiting shots on the following frames.
    /// </summary>
    void shootCycle(int repetitions = 1)
    {
        if (timer > 1.5f)
        {
            repetitionsCount += 1;
            timer = 0f;
            internAction = 0;
        }
        else if (timer > 0.6f && internAction == 3)
        {
            internAction += 1;
            if (direction == "right")
            {
                shoot(3);
            }
            else
            {
                shoot(1);
            }
        }
        else if (timer > 0.4f && internAction == 2)
        {
            internAction += 1;
            shoot(2);
        }
        else if (timer > 0.2f && internAction == 1)
        {
            internAction += 1;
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
            internAction += 1;
            // A coin flip picks the sweep order. "right" sends the second shot to point 1 and the
            // last to point 3; "left" does the reverse.
            if (Random.Range(0f, 1f) > 0.5f)
            {
                direction = "right";
            }
            else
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

    /// <summary>
    /// Idle attack: fires nothing and ends after 0.5 s.
    /// </summary>
    void shootPause()
    {
        if (timer > 0.5f)
        {
            bNewAction = true;
        }
    }


    /// <summary>
    /// Fires a diagonal pair once per 0.5 s repetition, either points 0 and 2 or points 1 and 3,
    /// chosen at random. It has no timer &gt; 0 check, so the first pair fires on the very first
    /// frame of the attack.
    /// </summary>
    void shootDiagonal(int repetitions = 1)
    {
        if (timer > 0.5f)
        {
            repetitionsCount += 1;
            timer = 0f;
            internAction = 0;
        }
        else if (internAction == 0)
        {
            internAction += 1;
            // The integer Random.Range excludes its upper bound, so this gives 0 or 1 with an even
            // chance.
            if (Random.Range(0, 2) > 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    shoot(i*2);
                }
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    shoot(i*2 + 1);
                }
            }
        }

        if (repetitionsCount >= repetitions)
        {
            bNewAction = true;
        }
    }

    /// <summary>
    /// Starts all four lasers once with a shared random duration, then holds the attack for 4 s
    /// however long they fire.
    /// </summary>
    void laserEveryDirection()
    {
        if (timer > 4f)
        {
            bNewAction = true;
            return;
        }

        if (timer > 0f && internAction == 0)
        {
            internAction += 1;
            float shootingTime;
            int shootingTimeRnd;
            // The integer range is 4 to 12, so shootingTime is 1 to 3 s in 0.25 s steps; for
            // example, 7 gives 1.75 s.
            shootingTimeRnd = Random.Range(4, 13);
            shootingTime = 0.25f * shootingTimeRnd;
            for (int i = 0; i < 4; i++)
            {
                laser[i].GetComponent<laser>().shootingTime = shootingTime;
                laser[i].GetComponent<laser>().bStartShooting = true;
            }
        }

    }

    /// <summary>
    /// Starts one diagonal laser pair, 0 and 2 or 1 and 3, for 3 s each, and ends the attack after
    /// 4 s.
    /// </summary>
    void laserDiagonal()
    {
        if (timer > 4f)
        {
            bNewAction = true;
            return;
        }

        if (timer > 0f && internAction == 0)
        {
            internAction += 1;
            if (Random.Range(0, 2) > 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    laser[i*2].GetComponent<laser>().shootingTime = 3f;
                    laser[i*2].GetComponent<laser>().bStartShooting = true;
                }
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    laser[i*2 + 1].GetComponent<laser>().shootingTime = 3f;
                    laser[i*2 + 1].GetComponent<laser>().bStartShooting = true;
                }
            }
        }

    }


    /// <summary>
    /// Eases the spin in over the first second, holds rotationSpeed, then eases out over the last
    /// second before flagging a new spin. Example with duration 5: at 0.5 s the speed is Lerp(0,
    /// 0.5, 0.5) = 0.25, from 1 to 4 s it is 0.5, and at 4.5 s it is 0.25 again. The ramp-down test
    /// comes before the ramp-up test; this matters only for durations under 2 s, and Update passes
    /// at least 5.
    /// </summary>
    void rotateSlow(float duration = 2f)
    {
        if (timerRotation > duration)
        {
            bNewRotation = true;
        }
        else if (timerRotation >= duration-1)
        {
            curRotationSpeed = Mathf.Lerp(rotationSpeed, 0f, (timerRotation - (duration - 1))/1);
        }
        else if (timerRotation <= 1f)
        {
            curRotationSpeed = Mathf.Lerp(0f, rotationSpeed, (timerRotation)/1);
        }
        else
        {
            curRotationSpeed = rotationSpeed;
        }
        // The sign is applied last, so all three phases reverse together.
        if(rotationDirection > 0)
        {
            curRotationSpeed *= -1;
        }
    }

    /// <summary>
    /// Uses the same ease-in, hold and ease-out as rotateSlow at twice rotationSpeed, so the peak
    /// is 1 degree per physics step.
    /// </summary>
    void rotateFast(float duration = 2f)
    {
        if (timerRotation > duration)
        {
            bNewRotation = true;
        }
        else if (timerRotation >= duration-1)
        {
            curRotationSpeed = Mathf.Lerp(rotationSpeed * 2, 0f, (timerRotation - (duration - 1))/1);
        }
        else if (timerRotation <= 1f)
        {
            curRotationSpeed = Mathf.Lerp(0f, rotationSpeed * 2, (timerRotation)/1);
        }
        else
        {
            curRotationSpeed = rotationSpeed * 2;
        }
        if (rotationDirection > 0)
        {
            curRotationSpeed *= -1;
        }
    }

    /// <summary>
    /// Holds still: curRotationSpeed was zeroed when the spin was chosen and is not changed here.
    /// </summary>
    void rotatePause(float duration = 2f)
    {
        if (timerRotation > duration)
        {
            bNewRotation = true;
        }
    }

    /// <summary>
    /// Splits the time into five 2 s segments, each easing up over 0.5 s, holding for 1 s and
    /// easing down over 0.5 s, so the star stops between segments. The segment bounds are fixed
    /// numbers that match the default duration of 10. Segments starting at 0, 4 and 8 s negate the
    /// speed when rotationDirection is 1, and those at 2 and 6 s negate it when it is 0, so the
    /// direction alternates each segment. Example at 2.25 s: Lerp(0, 0.5, 0.5) = 0.25, which stays
    /// positive when rotationDirection is 1.
    /// </summary>
    void rotateSwitch(float duration = 10f)
    {
        if (timerRotation > duration)
        {
            bNewRotation = true;
            return;
        }
        else if (timerRotation > 8)
        {
            if (timerRotation > 9.5)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0f, (timerRotation - 9.5f)/0.5f);
            }
            else if (timerRotation < 8.5)
            {
                curRotationSpeed = Mathf.Lerp(0f, rotationSpeed, (timerRotation - 8f)/0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }
            if (rotationDirection > 0)
            {
                curRotationSpeed *= -1;
                return;
            }
        }
        else if (timerRotation > 6)
        {
            if (timerRotation > 7.5)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0f, (timerRotation - 7.5f)/0.5f);
            }
            else if (timerRotation < 6.5)
            {
                curRotationSpeed = Mathf.Lerp(0f, rotationSpeed, (timerRotation - 6f)/0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }
            if (rotationDirection < 1)
            {
                curRotationSpeed *= -1;
                return;
            }
        }
        else if (timerRotation > 4)
        {
            if (timerRotation > 5.5)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0f, (timerRotation - 5.5f)/0.5f);
            }
            else if (timerRotation < 4.5)
            {
                curRotationSpeed = Mathf.Lerp(0f, rotationSpeed, (timerRotation - 4f)/0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }
            if (rotationDirection > 0)
            {
                curRotationSpeed *= -1;
                return;
            }
        }
        else if (timerRotation > 2)
        {
            if (timerRotation > 3.5)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0f, (timerRotation - 3.5f)/0.5f);
            }
            else if (timerRotation < 2.5)
            {
                curRotationSpeed = Mathf.Lerp(0f, rotationSpeed, (timerRotation - 2f)/0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }
            if (rotationDirection < 1)
            {
                curRotationSpeed *= -1;
                return;
            }
        }
        else
        {
            if (timerRotation > 1.5)
            {
                curRotationSpeed = Mathf.Lerp(rotationSpeed, 0f, (timerRotation - 1.5f)/0.5f);
            }
            else if (timerRotation < 0.5)
            {
                curRotationSpeed = Mathf.Lerp(0f, rotationSpeed, (timerRotation)/0.5f);
            }
            else
            {
                curRotationSpeed = rotationSpeed;
            }
            if (rotationDirection > 0)
            {
                curRotationSpeed *= -1;
                return;
            }
        }
    }

    /// <summary>
    /// Takes the parent as the boss container, whose colliderCheck gates both updates; the star
    /// must be spawned under it.
    /// </summary>
    void Start()
    {
        bossContainer = transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Attack and spin both freeze while the player is outside the container's check, the game
        // is paused, or the star is inactive.
        if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused || !active) { return; }

        if (bNewAction)
        {
            bNewAction = false;
            repetitionsCount = 0;
            timer = 0f;
            internAction = 0;
            // Gives 0 to 9. The switch gives two values each to the three bullet patterns and the
            // pause (20 % each) and one value to each laser pattern (10 % each).
            action = Random.Range(0, 10);
            // Gives 1 to 3 repetitions; only the repeating bullet patterns use it.
            repetitionsMax = Random.Range(1, 4);
        }

        switch (action)
        {
            case 0:
            case 1:
                shootEveryDirection(repetitionsMax);
                break;
            case 2:
            case 3:
                shootCycle(repetitionsMax);
                break;
            case 4:
            case 5:
                shootPause();
                break;
            case 6:
            case 7:
                shootDiagonal(repetitionsMax);
                break;
            case 8:
                laserEveryDirection();
                break;
            case 9:
                laserDiagonal();
                break;
        }
        // Advanced after the pattern runs, so every pattern sees timer 0 on the first frame of a
        // new attack.
        timer += Time.deltaTime;

        if (bNewRotation)
        {
            bNewRotation = false;
            timerRotation = 0f;
            curRotationSpeed = 0f;
            // 0 to 3 picks pause, slow, fast or switch with equal chance.
            rotationAction = Random.Range(0, 4);
            rotationDurationRnd = Random.Range(0f, 1f);
            rotationDirection = Random.Range(0, 2);
        }

        switch (rotationAction)
        {
            case 0:
                // Durations: pause 1 to 3 s, slow 5 to 20 s, fast 5 to 15 s, each scaled by
                // rotationDurationRnd; switch uses its own default.
                rotatePause(1f + 2f*rotationDurationRnd);
                break;
            case 1:
                rotateSlow(5f + 15f*rotationDurationRnd);
                break;
            case 2:
                rotateFast(5f + 10f*rotationDurationRnd);
                break;
            case 3:
                rotateSwitch();
                break;
        }
        timerRotation += Time.deltaTime;
    }

    void FixedUpdate()
    {
        if (!bossContainer.GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused || !active) { return; }
        // Rotates by curRotationSpeed degrees around z on each physics step, so the spin in
        // degrees per second depends on the fixed time step.
        transform.Rotate(0f, 0f, curRotationSpeed);
    }
}
