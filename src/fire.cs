/*
 * Handles hits and the lifetime of one flame piece. Hit and removal rules match those of a bullet
 * shot: one damaging contact, then removal on ground or an opposing hit. Its life is tied to the
 * fire input: while the input is held it lasts up to maxTimer. Once the input is released, or the
 * game is paused or over, it is given a random 0.05 to 0.35 s more, so the flames die out
 * unevenly.
 */
using UnityEngine;

public class fire : MonoBehaviour
{
    public gameManager myGameManager;
    public float damage;
    public string shooterTag;
    public GameObject explosion;
    public float maxTimer = 1f;

    private float timeCounter;
    private bool triggered;
    private bool bDestroyed;
    private float timerLimit;

    private void destroy()
    {
        // The explosion effect is spawned with no rotation, whatever the flame's own rotation is.
        if (explosion)
            Instantiate(explosion, gameObject.transform.position, Quaternion.Euler(0, 0, 0));

        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (!triggered)
        {
            if (shooterTag == "Player" && collider.tag == "Enemy")
            {
                if (collider.GetComponent<enemyHP>())
                    collider.GetComponent<enemyHP>().damageEnemy(damage);
                if (collider.GetComponent<rocketHP>())
                    collider.GetComponent<rocketHP>().damageEnemy(damage);
                triggered = true;
            }
            if (shooterTag == "Enemy" && collider.tag == "Player")
            {
                if (collider.GetComponent<playerHP>())
                    collider.GetComponent<playerHP>().setHP(-1 * damage, false);
                triggered = true;
            }
            if (shooterTag == "Enemy" && collider.tag == "Rocket")
            {
                if (collider.GetComponent<rocketHP>())
                    collider.GetComponent<rocketHP>().damageEnemy(damage);
                triggered = true;
            }
        }
        if (collider.tag == "Ground" ||
            (shooterTag == "Player" && collider.tag == "Enemy")
            || (shooterTag == "Enemy" && collider.tag == "Player"))
            destroy();
    }

    private void Start()
    {
        // Integer Random.Range excludes its upper bound, so the order is 1 to 4, and overlapping
        // flames draw in mixed order.
        GetComponent<SpriteRenderer>().sortingOrder = UnityEngine.Random.Range(1, 5);
    }

    private void Update()
    {
        if (timeCounter > maxTimer)
            destroy();

        if (bDestroyed && timeCounter > timerLimit)
            destroy();

        // GetAxisRaw below 1 also counts a partly pressed input as released.
        if (Input.GetButtonUp("Fire1") || Input.GetAxisRaw("Fire1") < 1 || myGameManager.isPaused || myGameManager.isGameOver)
        {
            // bDestroyed makes the random extra time be drawn once; later frames keep the first
            // deadline.
            if (!bDestroyed)
            {
                bDestroyed = true;
                // If the input is let go at 0.4 s and the draw is 0.2, the flame is removed once
                // timeCounter passes 0.6 s, unless maxTimer comes first.
                timerLimit = timeCounter + UnityEngine.Random.Range(.05f, .35f);
            }
        }
        timeCounter += Time.deltaTime;
    }
}
