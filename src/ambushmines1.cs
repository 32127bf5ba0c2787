/*
 * Drops a row of five mines from above when the player enters this trigger, with a 50 percent roll
 * on each entry until one succeeds. The entry handler picks the row's direction from the
 * right-hand trigger's player flag. Update then places one mine about every 0.1 seconds and
 * destroys the spawner once five are out.
 */
using UnityEngine;

public class ambushmines1 : MonoBehaviour
{
    public GameObject mine;
    public GameObject triggerLeft;
    public GameObject triggerRight;

    private bool bSpawn;
    private bool bSpawned;
    private bool bPlayer;

    private float timer;
    private int direction;
    private int mineCount;

    // Update is called once per frame
    void Update()
    {
        if (bSpawn && !bSpawned) {
            if (timer > 0.1f) {
                if (mineCount >= 5) {
                    bSpawned = true;
                    Destroy(this.gameObject);
                } else {
                    // Mines go 25 units up, and each one is 4 units closer in x than the last;
                    // with direction 1 the offsets are 20, 16, 12, 8 and 4.
                    GameObject mineSpawn = Instantiate(mine, new Vector3(this.gameObject.transform.position.x + 20.0f * direction - mineCount * 4.0f * direction, this.gameObject.transform.position.y + 25.0f, this.gameObject.transform.position.z), this.gameObject.transform.rotation);
                }
                timer = 0.0f;
                mineCount++;
            }
            timer += Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player") {
            // bPlayer lets only the first frame of a stay roll the chance; leaving the trigger
            // clears it for the next entry.
            if (!bPlayer) {
                bPlayer = true;
                if (!bSpawn && Random.Range(0, 100) < 50) {
                    bSpawn = true;
                    // When the player is also in the right trigger, direction -1 mirrors the row,
                    // so it starts 20 units to the left.
                    if (triggerRight.GetComponent<colliderCheck>().bPlayer) {
                        direction = -1;
                    } else {
                        direction = 1;
                    }
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Player") {
            bPlayer = false;
        }
    }
}
