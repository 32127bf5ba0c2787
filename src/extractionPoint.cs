/*
 * Hold-to-extract zone. While the player stands inside, a timer counts toward a random 15 to 30 s
 * escape time, the light blinks and adds 5 score per toggle, an SOS sound repeats, and random
 * capsules drop from 50 units up every 2 to 7 s. Leaving pauses this and drains the timer back
 * toward zero. Two seconds before the escape time the zone completes: it places the helicopter
 * once and leaves the light on.
 */
using UnityEngine;

public class extractionPoint : MonoBehaviour
{
    public GameObject lightObject;
    public GameObject waitObject;
    public GameObject chinookObject;
    public GameObject[] capsule;
    public gameManager myGameManager;

    private float escapeTime;
    private float timer;
    private float secondsTimer;
    private float spawnTimer;
    private float spawnTimeMax;
    /// <summary>
    /// Starts at 3.5, so the first SOS plays about half a second into counting rather than after
    /// four seconds.
    /// </summary>
    private float soundTimer = 3.5f;
    private bool status;
    private bool bComplete = false;
    private bool bCounting;
    private bool bSpawnedChinook;
    private AudioManager audioManager;
    private bool firstActivation = true;
    private float tooltipCooldown = 10f;

    private float calcSpawnTime()
    {
        return UnityEngine.Random.Range(2f, 7f);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (!bComplete)
            {
                bCounting = true;
                // firstActivation resets on exit, so re-entering repeats the message only once 10
                // s have passed since the last one.
                if (firstActivation && tooltipCooldown > 10)
                {
                    myGameManager.tooltips.Add("Extraction initialized");
                    firstActivation = false;
                    tooltipCooldown = 0f;
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            bCounting = false;
            if (!firstActivation)
            {
                firstActivation = true;
            }
        }
    }

    void Start()
    {
        audioManager = AudioManager.instance;
        escapeTime = UnityEngine.Random.Range(15f, 30f);
        spawnTimeMax = calcSpawnTime();
    }

    void Update()
    {
        // Example: with escapeTime 20 the zone completes at 18 while counting runs until 20, so
        // the helicopter arrives during the last two seconds of counting.
        if (timer > escapeTime - 2f)
        {
            bComplete = true;
        }

        if (timer > escapeTime)
        {
            bCounting = false;
        }

        if (bComplete)
        {
            if (!bSpawnedChinook)
            {
                chinookObject.SetActive(true);
                chinookObject.GetComponent<extractionChinook>().chinookPosition(this.transform.position);
                bSpawnedChinook = true;
            }

            if (!bCounting)
            {
                lightObject.SetActive(true);
            }
        }

        if (bCounting)
        {
            if (secondsTimer > 0.5f)
            {
                secondsTimer = 0;
                status = !status;
                lightObject.SetActive(status);
                myGameManager.score += 5;
            }

            if (soundTimer > 4f)
            {
                soundTimer = 0;
                audioManager.Play("sos1", 1);
            }

            if (spawnTimer > spawnTimeMax)
            {
                spawnTimer = 0;
                spawnTimeMax = calcSpawnTime();
                // Capsules spawn within 12 units left or right of the zone.
                Instantiate(capsule[UnityEngine.Random.Range(0, capsule.Length)], new Vector3(this.gameObject.transform.position.x + UnityEngine.Random.Range(-12f, 12f), this.gameObject.transform.position.y + 50, 0), new Quaternion(0f, 0f, 0f, 1f));
            }

            waitObject.SetActive(true);
            timer += Time.deltaTime;
            secondsTimer += Time.deltaTime;
            soundTimer += Time.deltaTime;
            spawnTimer += Time.deltaTime;
        }
        else
        {
            if (timer > 0)
            {
                // Drains at the same rate it fills, so stepping out for 3 s costs 3 s of progress.
                timer -= Time.deltaTime;
            }
            else
            {
                timer = 0;
            }

            if (!bComplete)
            {
                lightObject.SetActive(false);
            }
            waitObject.SetActive(false);
        }

        tooltipCooldown += Time.deltaTime;
    }
}
