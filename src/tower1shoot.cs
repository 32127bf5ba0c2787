/*
 * Fires one bullet from firePoint toward targetPoint every 2.5 s while within 100 units of the
 * player and unpaused. The first shot comes after a random delay of up to 2.5 s, and each shot
 * plays a sound scaled by the player's distance.
 */
using UnityEngine;

public class tower1shoot : MonoBehaviour
{
    public GameObject firePoint;
    public GameObject targetPoint;
    public GameObject bullet;
    public gameManager myGameManager;
    float startShooting;
    float fireRate = 2.5f;
    float projectileSpeed = 15f;
    float accuracy;
    float damage = 10f;
    float timeCounter;

    AudioManager audioManager;
    float audiovolume;

    // Start is called before the first frame update
    void Start()
    {
        startShooting = Random.Range(0f, fireRate);
        timeCounter = startShooting;
        audioManager = AudioManager.instance;
    }

    // Update is called once per frame
    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100f || myGameManager.isPaused) { return; }
        // A reset sets timeCounter to exactly fireRate, so the equality test below fires on that
        // frame only; the decrement that follows stops a repeat.
        if (timeCounter < 0f)
        {
            timeCounter = fireRate;
        }

        if (timeCounter == fireRate)
        {
            GameObject curBullet = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
            curBullet.GetComponent<shootBullet>().spawnPoint = firePoint.transform.position;
            curBullet.GetComponent<shootBullet>().targetPoint = targetPoint.transform.position;
            curBullet.GetComponent<shootBullet>().speed = projectileSpeed;
            curBullet.GetComponent<shootBullet>().accuracy = accuracy;
            curBullet.GetComponent<bullet>().damage = damage;
            curBullet.GetComponent<bullet>().shooterTag = "Enemy";
            // Linear fall-off: volume 1 at distance 0, 0.5 at 10 units, and 0 from 20 units on.
            audiovolume = (20f - myGameManager.playerDistance(transform.position))/20f;
            if (audiovolume < 0f) { audiovolume = 0f; }
            audioManager.Play("enemy-shoot1", audiovolume);
        }
        
        timeCounter -= Time.deltaTime;
    }
}
