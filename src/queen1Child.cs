/*
 * Controls a small spawned unit that sways while drifting down, fires from two points on a random
 * timer and blows itself up near the player or the ground. Start picks a random sway side and the
 * first shot delay. FixedUpdate eases velocity and tilt through two-second half swings. Update
 * checks the blast conditions, deals the damage once, then handles shooting.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class queen1Child : MonoBehaviour
{
    public GameObject playerTrigger;
    public GameObject dmgRadius;
    public GameObject explosion;
    public GameObject bullet;
    public gameManager myGameManager;
    public GameObject[] firePoints = new GameObject[2];
    public GameObject[] targetPoints = new GameObject[2];

    //movement
    private Vector3 move;
    private float rotation;
    private float rotationLimit = 22.5f;
    /// <summary>
    /// Starting horizontal speed of the current half swing; it is 0 only for the first one.
    /// </summary>
    private float xAxes;
    private float xAxesLimit = 0.5f;
    private float gravity = -0.5f;
    private float explosionDamage = 20f;

    //external
    private Vector3 directionBottom = new Vector3(0f, -1f, 0f);
    private float direction = 1f;

    //sound
    private AudioManager audioManager;
    float audiovolume;

    //explosion
    private Vector3 explosionPositionRnd;
    private bool bExplode;
    private bool bDestroyed;

    //bullet stats
    private float projectileSpeed = 15f;
    private float bulletDamage = 10f;
    /// <summary>
    /// Fires from both points in the same call and plays a single sound that fades linearly to 0 at
    /// 20 units.
    /// </summary>
    private void shoot()
    {
        for (int i = 0; i < 2; i++)
        {
            GameObject shotProjectile = Instantiate(bullet, firePoints[i].transform.position, firePoints[i].transform.rotation);
            shotProjectile.GetComponent<shootBullet>().spawnPoint = firePoints[i].transform.position;
            shotProjectile.GetComponent<shootBullet>().targetPoint = targetPoints[i].transform.position;
            shotProjectile.GetComponent<shootBullet>().speed = projectileSpeed;
            shotProjectile.GetComponent<shootBullet>().accuracy = accuracy;
            shotProjectile.GetComponent<bullet>().damage = bulletDamage;
            shotProjectile.GetComponent<bullet>().shooterTag = "Enemy";
        }

        //Make this enemy attack sound from distance
        audiovolume = (20f - myGameManager.playerDistance(transform.position)) / 20f;
        if (audiovolume < 0)
        {
            audiovolume = 0;
        }
        audioManager.Play("enemy-shoot1", audiovolume);
    }

    //internal
    private Rigidbody2D thisRigidbody;
    private float timer;

    //counters
    private float shootingTimerLimit;
    private float shootingTimer;

    //bullet inaccuracy
    private float accuracy;

    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        if(UnityEngine.Random.Range(0, 2) > 0)
        {
            direction *= (-1f);
        }
        transform.rotation = Quaternion.Euler(0f, 0f, rotationLimit * direction);
        xAxes = 0f;
        // The first shot waits 2–3 s; later shots come every 1–1.5 s.
        shootingTimerLimit = UnityEngine.Random.Range(2f, 3f);
        audioManager = AudioManager.instance;
    }

    void Update()
    {
        if (playerTrigger.GetComponent<colliderCheck>().bPlayer)
        {
            bExplode = true;
        }

        // Explodes when Ground is within 0.6 units below, and also when no Ground is found within
        // 100 units.
        if (Physics2D.Raycast(transform.position, directionBottom, 100f, LayerMask.GetMask("Ground")))
        {
            RaycastHit2D hitBottom = Physics2D.Raycast(transform.position, directionBottom, 100f, LayerMask.GetMask("Ground"));
            if (hitBottom.distance < 0.6f)
            {
                bExplode = true;
            }
        }
        else
        {
            bExplode = true;
        }

        // bDestroyed stops the blast from repeating before Destroy takes effect.
        if(bExplode && !bDestroyed)
        {
            bDestroyed = true;
            if (explosion)
            {
                // Twelve effects, each offset up to 4 units on both axes with a random spin, spawn
                // only if a prefab is set.
                for (int i = 0; i < 12; i++)
                {
                    explosionPositionRnd = transform.position;
                    explosionPositionRnd.x += UnityEngine.Random.Range(-4f, 4f);
                    explosionPositionRnd.y += UnityEngine.Random.Range(-4f, 4f);
                    Instantiate(explosion, explosionPositionRnd, Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f)));
                }

            }

            //Make this enemy explosion sound from distance
            audiovolume = (20f - myGameManager.playerDistance(transform.position)) / 20f;
            if (audiovolume < 0)
            {
                audiovolume = 0;
            }
            AudioManager.instance.Play("explosion1", audiovolume);
            // Each player listed by the damage radius loses 20 health.
            for (int i = 0; i < dmgRadius.GetComponent<explosionRadius>().players.Count; i++) {
                dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<playerHP>().setHP(-1f * explosionDamage, false);
            }
            Destroy(this.gameObject);
        }

        //Shooting Timer
        if(shootingTimer > shootingTimerLimit)
        {
            shootingTimer = 0f;
            shootingTimerLimit = UnityEngine.Random.Range(1f, 1.5f);
            shoot();
        }

        shootingTimer += Time.deltaTime;
    }

    private void FixedUpdate()
    {
        // Every 2 s the sway reverses. Example with direction 1: x first eases from 0 to -0.5 and
        // tilt from 22.5 to -22.5. After the flip, x runs from -0.5 to 0.5, so velocity and tilt
        // stay continuous.
        if (timer > 2f)
        {
            timer = 0f;
            direction *= (-1f);
            xAxes = xAxesLimit;
        }

        move.x = globalFunctions.EaseInOutQuad(xAxes * direction, xAxesLimit * direction * (-1f), timer / 2f);
        // Vertical speed eases from 0 to -0.5 in each half swing and drops back to 0 after a flip.
        move.y = globalFunctions.EaseInOutQuad(0f, gravity, timer / 2f);
        rotation = globalFunctions.EaseInOutQuad(rotationLimit * direction, rotationLimit * direction * (-1f), timer / 2f);

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
        transform.rotation = Quaternion.Euler(0f, 0f, rotation);
        timer += Time.fixedDeltaTime;
    }
}
