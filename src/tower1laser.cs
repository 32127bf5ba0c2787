/*
 * Cycles a laser on a timer. After laserTimeout seconds it sets the laser's bStartShooting flag
 * every frame until laserDuration more seconds have passed, then starts the cycle again. Start
 * randomizes both times, and nonzero inspector values override them.
 */
using UnityEngine;

public class tower1laser : MonoBehaviour
{
    public bool bShootInfinite;
    public GameObject laser;

    AudioManager audioManager;
    float audiovolume;

    public gameManager myGameManager;
    float laserDuration = 1f;
    float laserTimeout;
    float timer;

    public float setLaserDuration;
    public float setLaserTimeout;

    // Start is called before the first frame update
    void Start()
    {
        audioManager = AudioManager.instance;
        if (bShootInfinite)
        {
            // Near-continuous mode gives 20 to 30 s of firing with a 0.25 s gap; otherwise the
            // tower fires for 1.5 to 3 s after a 2 to 3 s wait.
            laserDuration = 20 + Random.Range(0f, 10f);
            laserTimeout = 0.25f;
        }
        else
        {
            laserDuration += Random.Range(0.5f, 2f);
            laserTimeout = Random.Range(2f, 3f);
        }
        if (setLaserDuration != 0)
        {
            laserDuration = setLaserDuration;
        }
        if (setLaserTimeout != 0)
        {
            laserTimeout = setLaserTimeout;
        }
        laser.GetComponent<laser>().shootingTime = laserDuration;
        timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100f || myGameManager.isPaused) { return; }
        if (timer > laserTimeout)
        {
            laser.GetComponent<laser>().bStartShooting = true;
        }
        // Example: a timeout of 2.5 and a duration of 2 raise the flag from 2.5 s to 4.5 s, then
        // timer returns to 0.
        if (timer > laserTimeout+laserDuration)
        {
            timer = 0f;
        }
        timer += Time.deltaTime;
    }
}
