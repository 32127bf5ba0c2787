/*
 * Runs a stationary turret. A gun spins at a random speed and direction, and fires a pair of
 * bullets from two fire points at a jittered interval. Start randomises the rotation, the spin and
 * the timing phase so several windmills don't act in sync. Update stops when the player is over
 * 100 units away or the game is paused.
 */
using UnityEngine;

public class windmill1 : MonoBehaviour
{
    public GameObject gun;
    public GameObject firePoint1;
    public GameObject targetPoint1;
    public GameObject firePoint2;
    public GameObject targetPoint2;
    public GameObject bullet;
    public gameManager myGameManager;

    private float fireRate = 2.5f;
    private float projectileSpeed = 15f;
    private float damage = 10f;
    private float rotation;
    private float speed;
    private bool direction;
    private float timeCounter;
    private AudioManager audioManager;
    private float audiovolume;

    // Start is called before the first frame update
    void Start()
    {
        //Random rotation and rotation speed
        rotation = Random.Range(0f, 360f);
        gun.transform.rotation = Quaternion.Euler(0, 0, rotation);
        // The gun spins at 25–50 degrees per second, clockwise or counter-clockwise by coin flip.
        speed = Random.Range(25f, 50f);
        if (Random.Range(0, 2) == 1)
        {
            direction = true;
        }

        audioManager = AudioManager.instance;
        // The interval gets ±0.5 s of jitter, giving 2.0–3.0 s. The first shot is offset by a
        // random part of it.
        fireRate += Random.Range(-.5f, .5f);
        timeCounter = Random.Range(0f, fireRate);
    }

    // Update is called once per frame
    void Update()
    {
        //check for other distand to player or if game is paused
        if (myGameManager.playerDistance(this.transform.position) > 100f || myGameManager.isPaused)
        {
            return;
        }

        //Rotation and shooting
        if (direction)
        {
            // The assignment inside the call both advances the stored angle and applies it.
            gun.transform.rotation = Quaternion.Euler(0 , 0, rotation += speed * Time.deltaTime);
        }
        else
        {
            gun.transform.rotation = Quaternion.Euler(0, 0, rotation -= speed * Time.deltaTime);
        }

        // Once the countdown drops below zero it is reset to exactly fireRate. The equality test
        // below is then true for that frame only, so each reset fires one volley.
        if (timeCounter < 0f) timeCounter = fireRate;

        if (timeCounter == fireRate)
        {
            // Each bullet flies from its fire point toward its target point, which rotates with
            // the gun, at 15 units/s with accuracy 0. The Enemy shooter tag is set on each bullet.
            GameObject bullet1 = Instantiate(this.bullet, firePoint1.transform.position, firePoint1.transform.rotation);
            bullet1.GetComponent<shootBullet>().spawnPoint = firePoint1.transform.position;
            bullet1.GetComponent<shootBullet>().targetPoint = targetPoint1.transform.position;
            bullet1.GetComponent<shootBullet>().speed = projectileSpeed;
            bullet1.GetComponent<shootBullet>().accuracy = 0;
            bullet1.GetComponent<bullet>().damage = damage;
            bullet1.GetComponent<bullet>().shooterTag = "Enemy";

            GameObject bullet2 = Instantiate(this.bullet, firePoint2.transform.position, firePoint2.transform.rotation);
            bullet2.GetComponent<shootBullet>().spawnPoint = firePoint2.transform.position;
            bullet2.GetComponent<shootBullet>().targetPoint = targetPoint2.transform.position;
            bullet2.GetComponent<shootBullet>().speed = projectileSpeed;
            bullet2.GetComponent<shootBullet>().accuracy = 0;
            bullet2.GetComponent<bullet>().damage = damage;
            bullet2.GetComponent<bullet>().shooterTag = "Enemy";

            // Volume drops linearly to silence at 20 units from the player. At 10 units it is 0.5.
            audiovolume = (20f - myGameManager.playerDistance(this.transform.position)) / 20f;
            if (audiovolume < 0f) audiovolume = 0f;
            audioManager.Play("enemy-shoot1", audiovolume);
        }

        timeCounter -= Time.deltaTime;
    }
}
