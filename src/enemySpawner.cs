using UnityEngine;

/// <summary>
/// Keeps hidden copies of its enemies and respawns the killed ones when the player leaves its
/// trigger.
/// </summary>
public class enemySpawner : MonoBehaviour
{
    public GameObject[] enemies;

    private GameObject[] storedEnemies;
    private bool bPlayerTriggered;

    // Start is called before the first frame update
    void Start()
    {
        // The spawner removes itself when no enemies are set or the first entry is empty.
        if (enemies.Length != 0 && enemies[0] != null)
        {
            storedEnemies = new GameObject[enemies.Length];
            for (int i = 0; i < enemies.Length; i++)
            {
                if (enemies[i] != null)
                {
                    // The copies are inactive templates, so the originals can be destroyed while
                    // the copies stay intact.
                    storedEnemies[i] = Instantiate(enemies[i]);
                    storedEnemies[i].transform.position = enemies[i].transform.position;
                    storedEnemies[i].SetActive(false);
                }
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //check if storedEnemies available
        if (storedEnemies != null && storedEnemies.Length != 0 && storedEnemies[0] != null)
        {
            //Player is in trigger
            if (GetComponent<colliderCheck>().bPlayer)
            {
                bPlayerTriggered = true;
            }

            //Player just left trigger
            if (bPlayerTriggered && !GetComponent<colliderCheck>().bPlayer)
            {
                for (int i = 0; i < storedEnemies.Length; i++)
                {
                    //check if enemy is destroyed and storedEnemy is available
                    if (enemies[i] == null && storedEnemies[i] != null)
                    {
                        //copy enemy and set active
                        enemies[i] = Instantiate(storedEnemies[i]);
                        enemies[i].SetActive(true);
                    }
                }
                bPlayerTriggered = false;
            }
        }
    }
}
