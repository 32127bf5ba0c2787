/*
 * Flies a projectile in one of two modes, chosen by whether targetDirection is zero. In homing
 * mode it leaves at launchAngle, turns over rotationTimer seconds toward the point target, then
 * flies straight. In straight mode it flies from spawnPoint toward the point targetDirection, with
 * spread and an optional gravity drop. FixedUpdate adds a decaying externalForce and moves the
 * Rigidbody2D. On impact it explodes and damages the opposing side.
 */
using UnityEngine;

public class rocket : MonoBehaviour
{
    public string shooterTag = "Enemy";
    public float launchDuration = 0.5f;
    public float launchAngle = 90;
    public float speed = 20;
    public float damage = 10;
    public float accuracy = 0;
    public float rotationTimer = 1.5f;
    public float gravity = 0;

    public Vector3 target;
    public Vector3 targetDirection;
    public Vector3 spawnPoint;
    public Vector3 externalForce;

    public GameObject imgObject;
    public GameObject dmgRadius;
    public GameObject explosion;

    public gameManager myGameManager;

    private float launchAngleRad;
    private float timer = 0;
    private Vector3 move;
    private Rigidbody2D thisRigidbody;

    private float finalAlphaRad;

    private bool bDestroyed = false;

    private float audiovolume;

    private Vector3 explosionPositionRnd;

    private bool rotationDirectionSet = false;
    private bool rotationInverse = false;

    private void destroyRocket()
    {

       
        // Impact means ground contact, contact with the side opposite shooterTag, rocketHP at or
        // below zero, or a lifetime over 3 s plus launchDuration.
        if (imgObject.GetComponent<colliderCheck>().bGround || 
            (shooterTag == "Enemy" && imgObject.GetComponent<colliderCheck>().bPlayer) || 
            (shooterTag == "Player" && imgObject.GetComponent<colliderCheck>().bEnemy) || 
             imgObject.GetComponent<rocketHP>().curHealth <= 0 ||
             timer > 3 + launchDuration)
        {
            // bDestroyed makes the explosion, sound and damage happen once.
            if(!bDestroyed)
            {
                bDestroyed = true;

                // Six explosion sprites scatter within half the damage radius on each axis; a
                // radius of 2 spreads them up to 1 unit from the rocket.
                float dmgRadiusRange = dmgRadius.GetComponent<CircleCollider2D>().radius/2f;

                if (explosion)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        explosionPositionRnd = transform.position;
                        explosionPositionRnd.x += Random.Range(-1 * dmgRadiusRange, 1 * dmgRadiusRange);
                        explosionPositionRnd.y += Random.Range(-1 * dmgRadiusRange, 1 * dmgRadiusRange);

                        GameObject myExplosion = Instantiate(explosion, explosionPositionRnd, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
                    }
                }

                audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20; 
                if (audiovolume < 0)
                    audiovolume = 0;
                AudioManager.instance.Play("explosion1", audiovolume);

                // Damage goes only to the opposing side's list held by explosionRadius; enemy
                // rockets also hit rocketHP objects in the players list.
                if (shooterTag == "Player")
                {
                    if(dmgRadius.GetComponent<explosionRadius>().enemies.Count > 0)
                    {
                        for (int i = 0; i < dmgRadius.GetComponent<explosionRadius>().enemies.Count; i++)
                        {
                            if(dmgRadius.GetComponent<explosionRadius>().enemies[i].GetComponent<enemyHP>())
                                dmgRadius.GetComponent<explosionRadius>().enemies[i].GetComponent<enemyHP>().damageEnemy(damage);
                        }
                    }
                }

                if (shooterTag == "Enemy")
                {
                    if(dmgRadius.GetComponent<explosionRadius>().players.Count > 0)
                    {
                        for (int i = 0; i < dmgRadius.GetComponent<explosionRadius>().players.Count; i++)
                        {
                            if(dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<playerHP>())
                                dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<playerHP>().setHP(-1 * damage);

                            if (dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<rocketHP>())
                                dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<rocketHP>().damageEnemy(damage);
                        }                     
                    }
                }

                Destroy(gameObject);
            }
        }
    }

    private void moveRocket()
    {
        // During launch, speed ramps from 25 % to full: t = timer/0.5 + 0.25 is clamped by Lerp
        // and reaches 1 at 0.375 s, whatever launchDuration is.
        if (timer < launchDuration)
        {
            float launchAnkathete = Mathf.Cos(launchAngleRad);
            float launchGegenkathete = Mathf.Sin(launchAngleRad);

            launchAnkathete = Mathf.Lerp(0, launchAnkathete, timer / 0.5f + 0.25f);
            launchGegenkathete = Mathf.Lerp(0, launchGegenkathete, timer / 0.5f + 0.25f);

            move = new Vector3(speed * launchAnkathete, speed * launchGegenkathete, 0);
        }
        else
        {
            float moveAnkathete;
            float moveGegenkathete;
            if ((timer - launchDuration) / rotationTimer <= 1)
            {
                // The offset runs from the target to the rocket and is recomputed each frame, so
                // the heading follows the rocket's current position.
                ankathete = transform.position.x - target.x;
                gegenkathete = transform.position.y - target.y;

                alphaRad = Mathf.Atan(ankathete / gegenkathete);
                alpha = alphaRad * (180 / Mathf.PI);

                // Atan of dx/dy gives the angle from vertical, and these branches turn it into the
                // heading toward the target, counterclockwise from +x. Example: a rocket at (0,30)
                // aiming at (-5,0) gives dx 5, dy 30 and atan 9.46°, so the last branch yields
                // -99.46°.
                if (ankathete < 0 && gegenkathete < 0) // quadrant 1
                {
                    alpha = 90 - alpha;
                }
                else if (ankathete < 0 && gegenkathete > 0) // quadrant 2
                {
                    alpha = -1 * alpha - 90;
                }
                else if (ankathete > 0 && gegenkathete < 0) // quadrant 3
                {
                    alpha = 90 - alpha;
                }
                else
                {
                    alpha = -1 * alpha - 90;
                }

                float rotationCounter = (timer - launchDuration) / rotationTimer;

                //SET DIRECTION BY TEST

                if(!rotationDirectionSet)
                {
                    // Decided on the first homing frame only: if adding 360 brings the target
                    // heading closer to launchAngle, the shift is kept so the turn goes the short
                    // way. A launch of 170 and a target of -170 turn to 190.
                    if( Mathf.Abs(alpha + 360 - launchAngle) < Mathf.Abs(alpha - launchAngle))
                    {
                        rotationInverse = true;
                    }
                }

                if(rotationInverse)
                    alpha = alpha + 360;

                rotationDirectionSet = true;
                // Linear blend from launchAngle at the end of launch to the target heading after
                // rotationTimer seconds.
                alpha = launchAngle * (1 - rotationCounter) +  (alpha) * rotationCounter;
                
                alphaRad = (alpha) * (Mathf.PI / 180);
                // Saved so the rocket keeps its last homing heading once the turn is over.
                finalAlphaRad = alphaRad;
                transform.rotation = Quaternion.Euler(0, 0, alpha);
                moveAnkathete = Mathf.Cos(alphaRad);
                moveGegenkathete = Mathf.Sin(alphaRad);
                // The speed ramp uses t = timer + 0.25 clamped at 1, so after a 0.5 s launch it
                // starts at 75 % and is full from 0.75 s.
                moveAnkathete = Mathf.Lerp(0, moveAnkathete, timer / 1f + 0.25f);
                moveGegenkathete = Mathf.Lerp(0, moveGegenkathete, timer / 1f + 0.25f);                
                move = new Vector3(speed * moveAnkathete, speed * moveGegenkathete, 0);
            }
            else
            {
                moveAnkathete = Mathf.Cos(finalAlphaRad);
                moveGegenkathete = Mathf.Sin(finalAlphaRad);
                moveAnkathete = Mathf.Lerp(0, moveAnkathete, timer / 1f + 0.25f);
                moveGegenkathete = Mathf.Lerp(0, moveGegenkathete, timer / 1f + 0.25f);                
                move = new Vector3(speed * moveAnkathete, speed * moveGegenkathete, 0);
            }
        }
    }


    /// <summary>
    /// Scratch state shared by all movement methods. In straight mode alpha holds radians and
    /// ankathete/gegenkathete hold the velocity; while homing, alpha holds degrees and they hold
    /// the offset from the target.
    /// </summary>
    float smallAnkathete;
    float smallGegenkathete;
    float randomAccuracy;
    float alpha;
    float alphaRad;
    float alphaDeg;
    float ankathete;
    float gegenkathete;
    float gravityCounter = 0;
    float shootingRotation;
    private void initMoveRocketToDirection()
    {
        smallAnkathete = targetDirection.x - spawnPoint.x;
        smallGegenkathete = targetDirection.y - spawnPoint.y;

        randomAccuracy = Random.Range(-1f * accuracy, accuracy);

        // Angle from vertical of the line from spawnPoint to targetDirection, plus up to ±accuracy
        // degrees of spread.
        alpha = Mathf.Atan(smallAnkathete / smallGegenkathete);
        alpha = alpha + (Mathf.PI / 180) * randomAccuracy;

        ankathete = Mathf.Sin(alpha) * speed;
        gegenkathete = Mathf.Cos(alpha) * speed;
        
        alphaDeg = alpha * (180 / Mathf.PI);

        // Atan loses the sign of dy, so downward shots flip both velocity components. Example: dx
        // 3, dy 4 gives 36.87°, velocity (0.6, 0.8)×speed and rotation 53.13°; dx 3, dy -4 gives
        // (0.6, -0.8)×speed and -53.13°.
        if (smallAnkathete <= 0 && smallGegenkathete < 0)
        {
            shootingRotation = -90 - alphaDeg;
            ankathete *= -1;
            gegenkathete *= -1;
        }
        else if (smallAnkathete <= 0 && smallGegenkathete >= 0)
        {
            shootingRotation = 90 - alphaDeg;
        }
        else if (smallAnkathete > 0 && smallGegenkathete < 0)
        {
            shootingRotation = -90 - alphaDeg;
            ankathete *= -1;
            gegenkathete *= -1;
        }
        else if (smallAnkathete > 0 && smallGegenkathete >= 0)
        {
            shootingRotation = 90 - alphaDeg;
        }

        transform.rotation = Quaternion.Euler(0, 0, shootingRotation);  
    }

    private void moveRocketToDirection()
    {
        float lerpAnkathete;
        float lerpGegenkathete;
        // The same speed ramp, full after 0.75 s of lifetime.
        lerpAnkathete = Mathf.Lerp(0, ankathete, timer / 1f + 0.25f);
        lerpGegenkathete = Mathf.Lerp(0, gegenkathete, timer / 1f + 0.25f);                
        move = new Vector3(lerpAnkathete, lerpGegenkathete, 0);
       
        if(gravity > 0)
        {
            // The drop is rebuilt each frame from gravityCounter, so it grows linearly, by gravity
            // every 3 s.
            move.y -= gravity * (gravityCounter / 3f);
            float lerpRotationMax = -90;
            if(gravity < 20)
            {
                // Nose tilt reaches 90° for gravity 20 and above, and gravity 10 gives 45°.
                // LerpAngle clamps at 3 s, so the tilt stops there while the drop keeps growing.
                lerpRotationMax *= gravity / 20; //rotation is smaller for low gravity rockets
            }
            // The sign flip turns the nose downward whichever way the rocket travels.
            if(move.x < 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(shootingRotation, shootingRotation - lerpRotationMax, gravityCounter / 3f));
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(shootingRotation, shootingRotation + lerpRotationMax, gravityCounter / 3f));
            }
            
        }

        gravityCounter += Time.deltaTime;
    }

    void Start() 
    {
        thisRigidbody = GetComponent<Rigidbody2D>();    

        // A zero or negative launchDuration becomes 0, so homing begins its turn at once.
        if(launchDuration > 0) 
        {
            transform.rotation = Quaternion.Euler(0, 0, launchAngle);
            launchAngleRad = launchAngle * (Mathf.PI / 180);
        }
        else
        {
            launchDuration = 0;
        }

        // Straight mode sets its own rotation, replacing the launchAngle one.
        if(targetDirection != Vector3.zero)
        {
            initMoveRocketToDirection();
        }

        audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20; 
        if (audiovolume < 0)
            audiovolume = 0;
        AudioManager.instance.Play("rocket-launch", audiovolume);
    }

    void Update()
    {
        destroyRocket();

        if(targetDirection != Vector3.zero)
        {
            moveRocketToDirection();
        }
        else
        {
            moveRocket();
        }   

        timer += Time.deltaTime;
    }

    void FixedUpdate()
    {
        // externalForce is added each physics step and shrinks by a fraction fixedDeltaTime per
        // step, 2 % at a 0.02 s step.
        move += externalForce;
        externalForce *= (1 - (1f * Time.fixedDeltaTime));

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
