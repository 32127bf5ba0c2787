/*
 * Fires a grenade from spawnPoint toward target with a random spread. Start fixes a launch
 * velocity of size speed. Each Update first checks whether to explode, then recomputes the
 * velocity, and FixedUpdate moves the body by it and spins the image. It explodes when
 * colliderCheck on imgObject reports ground or an opposing side, when its own rocketHP health is
 * used up, or after 3 seconds. The explosion spawns six effects, plays a sound scaled by distance
 * and damages the opposing objects that the explosionRadius on dmgRadius lists.
 */
using UnityEngine;

public class grenadeProjectile : MonoBehaviour
{
    public float accuracy;
    public string shooterTag = "Player";
    public float speed = 20;
    public float gravity;
    public float damage = 10;
    public Vector3 spawnPoint;
    public Vector3 target;
    public GameObject imgObject;
    public GameObject dmgRadius;
    public GameObject explosion;
    public gameManager myGameManager;

    private float timer;
    private Vector3 move;
    private Rigidbody2D thisRigidbody;
    private bool bDestroyed;
    private float audiovolume;
    private Vector3 explosionPositionRnd;
    private float rotation;

    private float smallAnkathete;
    private float smallGegenkathete;
    private float randomAccuracy;
    private float alpha;
    private float alphaRad;
    private float alphaDeg;
    private float ankathete;
    private float gegenkathete;
    private float gravityCounter;
    private float shootingRotation;

    /// <summary>
    /// The conditions read colliderCheck and rocketHP from imgObject, so that object must carry
    /// both components.
    /// </summary>
    private void destroyGrenade()
    {
        if (imgObject.GetComponent<colliderCheck>().bGround || (shooterTag == "Enemy" && imgObject.GetComponent<colliderCheck>().bPlayer)
            || (shooterTag == "Player" && imgObject.GetComponent<colliderCheck>().bEnemy) || imgObject.GetComponent<rocketHP>().curHealth <= 0 || timer > 3)
        {
            // Destroy takes effect only at the end of the frame, so the flag keeps the explosion
            // and its damage to a single time.
            if (!bDestroyed)
            {
                bDestroyed = true;

                // Effects spread within half the damage radius on each axis, e.g. a radius of 4
                // places them up to ±2 units away.
                float explosionDistance = dmgRadius.GetComponent<CircleCollider2D>().radius / 2;
                if (explosion)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        explosionPositionRnd = transform.position;
                        explosionPositionRnd.x += UnityEngine.Random.Range(-1f * explosionDistance, 1f * explosionDistance);
                        explosionPositionRnd.y += UnityEngine.Random.Range(-1f * explosionDistance, 1f * explosionDistance);

                        Instantiate(explosion, explosionPositionRnd, Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f)));
                    }
                }

                audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
                if (audiovolume < 0)
                    audiovolume = 0;
                AudioManager.instance.Play("explosion1", audiovolume);
                // Player grenades damage only listed enemies that have enemyHP; enemy grenades
                // damage the player through playerHP and rockets through rocketHP.
                if (shooterTag == "Player" && dmgRadius.GetComponent<explosionRadius>().enemies.Count > 0)
                    for (int i = 0; i < dmgRadius.GetComponent<explosionRadius>().enemies.Count; i++)
                        if (dmgRadius.GetComponent<explosionRadius>().enemies[i].GetComponent<enemyHP>())
                            dmgRadius.GetComponent<explosionRadius>().enemies[i].GetComponent<enemyHP>().damageEnemy(damage);
                if (shooterTag == "Enemy" && dmgRadius.GetComponent<explosionRadius>().players.Count > 0)
                    for (int i = 0; i < dmgRadius.GetComponent<explosionRadius>().players.Count; i++)
                    {
                        if (dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<playerHP>())
                            dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<playerHP>().setHP(-1 * damage, false);
                        if (dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<rocketHP>())
                            dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<rocketHP>().damageEnemy(damage);
                    }

                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// alpha is measured from the vertical axis as atan(dx / dy); sin gives the x part and cos the
    /// y part, so the velocity always has magnitude speed.
    /// </summary>
    private void initMoveGrenade()
    {
        smallAnkathete = target.x - spawnPoint.x;
        smallGegenkathete = target.y - spawnPoint.y;

        randomAccuracy = UnityEngine.Random.Range(-1f * accuracy, accuracy);
        // When dy is 0, dx / dy is ±infinity, and atan gives ±90°, which makes a horizontal shot.
        alpha = Mathf.Atan(smallAnkathete / smallGegenkathete);
        // The factor is π / 180, so accuracy is in degrees; accuracy 5 turns the shot by up to
        // ±5°.
        alpha += 0.01745329251f * randomAccuracy;

        ankathete = Mathf.Sin(alpha) * speed;
        gegenkathete = Mathf.Cos(alpha) * speed;
        alphaDeg = alpha * Mathf.Rad2Deg;

        // atan only returns angles between −90° and 90°, so cos is positive and the shot always
        // points upward; both branches flip it when the target is below. With dx = 3 and dy = −3,
        // alpha is −45°, which gives (−0.71, 0.71) × speed, and the flip turns it into (0.71,
        // −0.71) toward the target.
        if (smallAnkathete <= 0 && smallGegenkathete < 0)
        {
            ankathete *= -1;
            gegenkathete *= -1;
        }
        else if (smallAnkathete > 0 && smallGegenkathete < 0)
        {
            ankathete *= -1;
            gegenkathete *= -1;
        }
        // Only the body gets a random starting rotation; FixedUpdate spins imgObject separately.
        shootingRotation = UnityEngine.Random.Range(0f, 360f);
        transform.rotation = Quaternion.Euler(0, 0, shootingRotation);
    }
    /// <summary>
    /// Without gravity, the velocity stays as set in initMoveGrenade. With gravity, x moves from
    /// its launch value toward half of it, and y toward −gravity, through EaseOutQuad. The third
    /// argument, gravityCounter / 3, reaches 1 after 3 seconds, when the timer also forces the
    /// explosion.
    /// </summary>
    private void moveGrenade()
    {
        move = new Vector3(ankathete, gegenkathete, 0f);
        if (gravity > 0)
        {
            move.x = globalFunctions.EaseOutQuad(ankathete, ankathete / 2, gravityCounter / 3);
            move.y = globalFunctions.EaseOutQuad(gegenkathete, -1 * gravity, gravityCounter / 3);
        }

        gravityCounter += Time.deltaTime;
    }

    private void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();

        initMoveGrenade();
    }
    private void Update()
    {
        // The explosion check runs before movement so that a grenade which has met its conditions
        // does not compute another step.
        destroyGrenade();

        moveGrenade();

        timer += Time.deltaTime;
    }
    private void FixedUpdate()
    {
        // Spins the image 2 degrees per physics step, independent of the body's flight.
        imgObject.transform.rotation = Quaternion.Euler(0, 0, rotation += 2);

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
