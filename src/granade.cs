/*
 * Moves a thrown grenade along a fixed arc while it spins. In each frame it checks whether to
 * explode, either when the frontCheck on imgObject reports bTurn or when the 30-second timer runs
 * out. On exploding, it spawns six effects in a 3 × 3 square around itself and plays a sound
 * scaled by distance. It then damages every enemy listed by the explosionRadius on dmgRadius,
 * using stat-scaled damage.
 */
using UnityEngine;

public class granade : MonoBehaviour
{
    public gameManager myGameManager;
    public Vector3 position = new Vector3(15f, 15, 0);
    public GameObject imgObject;
    public GameObject dmgRadius;
    public GameObject explosion;

    private float gravity = -20f;
    private float damage = 100;
    private float timer = 30;

    private Vector3 move;
    private float rotationZ;
    private float audiovolume;
    private Vector3 explosionPositionRnd;
    private bool bDestroyed;
    private Rigidbody2D thisRigidbody;

    private void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        move = position;
    }
    private void Update()
    {
        // bDestroyed only guards the timer case; the bTurn case explodes whenever it is true.
        if((imgObject.GetComponent<frontCheck>().bTurn) || (timer < 0 && !bDestroyed))
        {
            bDestroyed = true;
            if (explosion)
            {
                for (int i = 0; i < 6; i++)
                {
                    explosionPositionRnd = transform.position;
                    explosionPositionRnd.x += UnityEngine.Random.Range(-1.5f, 1.5f);
                    explosionPositionRnd.y += UnityEngine.Random.Range(-1.5f, 1.5f);

                    Instantiate(explosion, explosionPositionRnd, Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f)));
                }
            }

            // Volume is 1 at the player and 0 at 20 units or more, e.g. 10 units gives 0.5.
            audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
            if (audiovolume < 0)
                audiovolume = 0;
            AudioManager.instance.Play("explosion1", audiovolume);
            // enemyHP is fetched without a check, so each object tagged Enemy that enters the
            // radius needs one; damage is (100 + pyroDmg) × pyroDmgBoost, e.g. (100 + 20) × 1.5 =
            // 180.
            for (int i = 0; i < dmgRadius.GetComponent<explosionRadius>().enemies.Count; i++)
                dmgRadius.GetComponent<explosionRadius>().enemies[i].GetComponent<enemyHP>().damageEnemy((damage + stats.instance.getStat("pyroDmg")) * stats.instance.getStat("pyroDmgBoost"));

            Destroy(gameObject);
        }
        timer -= Time.deltaTime;
    }
    private void FixedUpdate()
    {
        // Vertical speed falls by 50 units/s (gravity × 2.5) each second until it reaches −20,
        // which then holds as a terminal speed; from the default 15 that takes 35 / 50 = 0.7 s.
        if (move.y > gravity)
            move.y += gravity * 2.5f * Time.fixedDeltaTime;
        else
            move.y = gravity;

        // Actual travel is move scaled by 1.25, so the default start velocity of (15, 15) moves at
        // (18.75, 18.75) units per second.
        thisRigidbody.MovePosition(transform.position + move * 1.25f * Time.fixedDeltaTime);
        // Spins the body 5 degrees clockwise every physics step.
        transform.rotation = Quaternion.Euler(0, 0, rotationZ -= 5);
    }
}
