/*
 * Trap that explodes on the first touch by the player or a bullet. It spawns six explosion effects
 * at random spots and deals its damage to every object the radius component currently lists.
 * Players take it through setHP with a negative amount, and rockets through damageEnemy. It then
 * plays a sound scaled by player distance and destroys itself.
 */
using UnityEngine;

public class loottrap : MonoBehaviour
{
    public float damage = 10f;
    public gameManager myGameManager;
    public GameObject dmgRadius;
    public GameObject explosion;
    private AudioManager audioManager;
    private bool triggered;
    private float audiovolume;
    private Vector3 explosionPositionRnd;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player" || collider.tag == "Bullet")
        {
            if (!triggered)
            {
                // Half the collider radius: a radius of 4 scatters the effects within ±2 on each
                // axis, which fills a square rather than a circle.
                float radius = dmgRadius.GetComponent<CircleCollider2D>().radius / 2;
                if (explosion)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        explosionPositionRnd = this.transform.position;
                        explosionPositionRnd.x += UnityEngine.Random.Range(-1f * radius, 1f * radius);
                        explosionPositionRnd.y += UnityEngine.Random.Range(-1f * radius, 1f * radius);
                        Instantiate(explosion, explosionPositionRnd, Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f)));
                    }
                }
                if (dmgRadius.GetComponent<explosionRadius>().players.Count > 0)
                {
                    for (int i = 0; i < dmgRadius.GetComponent<explosionRadius>().players.Count; i++)
                    {
                        // An object with both components takes damage from each.
                        if (dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<playerHP>())
                        {
                            dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<playerHP>().setHP(-1 * damage, false);
                        }
                        if (dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<rocketHP>())
                        {
                            dmgRadius.GetComponent<explosionRadius>().players[i].GetComponent<rocketHP>().damageEnemy(damage);
                        }
                    }
                }
                // Volume is 1 at the player, 0.5 at 10 units, and clamped to 0 beyond 20 units.
                audiovolume = (20 - myGameManager.playerDistance(this.transform.position)) / 20;
                if (audiovolume < 0)
                {
                    audiovolume = 0;
                }
                audioManager.Play("explosion1", audiovolume);
                Destroy(this.gameObject);
                triggered = true;
            }
        }
    }

    void Start()
    {
        audioManager = AudioManager.instance;
    }
}
