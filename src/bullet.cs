/*
 * Handles hits and the lifetime of a shot from either side. A trigger contact with an opposing
 * target deals damage once, and the shot is removed on ground, on an opposing hit or when its
 * lifetime runs out. Removal spawns an explosion effect and, for enemy shots, a hit sound scaled
 * by distance to the player.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
    public gameManager myGameManager;
    public float damage;
    public string shooterTag;
    public GameObject explosion;

    private float timeCounter;
    private bool triggered;
    private bool destroyed;
    private float audiovolume;

    private void destroy()
    {
        // A bullet touching two colliders in one step explodes once.
        if (destroyed) return;
        destroyed = true;
        if (explosion)
            Instantiate(explosion, gameObject.transform.position, gameObject.transform.rotation);

        // Volume falls linearly with distance from the player, reaching 0 at 20 units; at a
        // distance of 5 it is (20 − 5) / 20 = 0.75, and beyond 20 it is clamped to 0.
        audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
        if (audiovolume < 0)
            audiovolume = 0;
        if (shooterTag == "Enemy")
            AudioManager.instance.Play("bullet-hit2", audiovolume);

        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // triggered allows only one damaging contact per shot, since Destroy does not take effect
        // until the end of the frame.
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
        // An enemy shot that hits a rocket deals damage but is not removed here; triggered keeps
        // it from damaging anything else afterwards.
        if (collider.tag == "Ground" ||
            (shooterTag == "Player" && collider.tag == "Enemy")
            || (shooterTag == "Enemy" && collider.tag == "Player"))
            destroy();
    }

    private void Update()
    {
        // Player shots last just over 1 second and enemy shots just over 1.333 seconds; any other
        // shooterTag never expires here.
        if ((shooterTag == "Player" && timeCounter > 1) || (shooterTag == "Enemy" && timeCounter > 1.333f))
            destroy();
        timeCounter += Time.deltaTime;
    }
}
