/*
 * Runs a boss whose three towers are blown up as its health falls below 1000, 500 and 50. Update
 * acts only while bossContainer's colliderCheck reports the player and the game is not paused,
 * posts a tooltip on the first such frame, and calls destroyTower once per threshold. destroyTower
 * spawns explosions around one tower, plays a sound scaled by player distance and destroys that
 * tower after a short delay.
 */
using UnityEngine;

public class hivemind1 : MonoBehaviour
{
    public GameObject[] towers = new GameObject[3];
    public gameManager myGameManager;
    public GameObject bossContainer;
    public GameObject explosion;

    // Destroy each tower only once
    private bool bFirstDestroyed;
    private bool bSecondDestroyed;
    private bool bThirdDestroyed;

    // First time message
    private bool firstActivation = true;

    // AudioManager
    private AudioManager audioManager;
    private float audiovolume;

    void destroyTower() 
    {
        Vector2 realScale;
        Vector3 pos;
        int idx;

        // Each threshold flag is set before its call, so towers go from last to first: index 2,
        // then 1, then 0, even when several thresholds are crossed in the same frame.
        if (bThirdDestroyed) 
        { 
            idx = 0;
        }
        else if (bSecondDestroyed) 
        { 
            idx = 1;
        } 
        else
        {
            idx = 2;
        }

        // explosion animation
        if (explosion)
        {
            for (int i = 0; i < 9; i++)
            {
                // Half the box is this object's sprite size scaled by the tower's local scale, and
                // each of the nine explosions lands at a random point inside that box around the
                // tower's position, at a random rotation.
                realScale = new Vector2(GetComponent<SpriteRenderer>().size.x * towers[idx].transform.localScale.x, GetComponent<SpriteRenderer>().size.y * towers[idx].transform.localScale.y);
                realScale /= 2;
                pos = towers[idx].transform.position;
                pos.x += Random.Range(-1 * realScale.x, realScale.x);
                pos.y += Random.Range(-1 * realScale.y, realScale.y);

                Instantiate(explosion, pos, Quaternion.Euler(0, 0, Random.Range(0, 360f)));
            }
        }

        // Audio
        if (audioManager != null)
        {
            audiovolume = (20 - myGameManager.playerDistance(transform.position)) / 20;
            if (audiovolume < 0) { audiovolume = 0; }
            audioManager.Play("explosion1", audiovolume);
        }

        // The 0.25 s delay leaves the tower in place while the explosions start.
        Destroy(towers[idx], 0.25f);
    }

    void Start()
    {
        // Audio
        audioManager = AudioManager.instance;
    }

    void Update()
    {
        if (!bossContainer.GetComponent<colliderCheck>().bPlayer)
        {
            return;
        }

        if (myGameManager.isPaused)
        {
            return;
        }

        if (firstActivation)
        {
            myGameManager.tooltips.Add("Boss Hive Mind");
            firstActivation = false;
        }

        // Separate ifs rather than else-if, so a large hit can cross several thresholds in one
        // frame and destroy several towers.
        if (GetComponent<enemyHP>().curHealth < 1000 && !bFirstDestroyed)
        {
            bFirstDestroyed = true;
            destroyTower();
        }

        if (GetComponent<enemyHP>().curHealth < 500 && !bSecondDestroyed)
        {
            bSecondDestroyed = true;
            destroyTower();
        }

        if (GetComponent<enemyHP>().curHealth < 50 && !bThirdDestroyed)
        {
            bThirdDestroyed = true;
            destroyTower();
        }
    }
}
