/*
 * Runs a three-star boss encounter once the player is inside this object's colliderCheck. It posts
 * a tooltip, then every 7.5 s replaces the next entry in stars with a fresh star prefab parented
 * here. Each new star's sprites fade in over 0.4 s, after which its star2 is switched on. Once all
 * three entries are gone, it opens both gates every frame.
 */
using UnityEngine;

public class stars1 : MonoBehaviour
{
    /// <summary>
    /// Starts out holding placeholder objects whose positions and rotations the spawned stars copy;
    /// each slot is then overwritten by its spawned star.
    /// </summary>
    public GameObject[] stars = new GameObject[3];
    public GameObject star;
    public GameObject gate1;
    public GameObject gate2;
    public gameManager myGameManager;
    float timer;
    float spawnTimer;
    int step;
    bool activateStarCur;

    // Update is called once per frame
    void Update()
    {
        if (!GetComponent<colliderCheck>().bPlayer || myGameManager.isPaused) { return; }
        // Unity treats destroyed objects as false, so this holds once all three slots are empty or
        // destroyed.
        if (!stars[0] && !stars[1] && !stars[2])
        {
            gate1.GetComponent<gate>().openGate();
            gate2.GetComponent<gate>().openGate();
            return;
        }

        if (step == 0)
        {
            myGameManager.tooltips.Add("Boss Stars");
            step = 1;
        }

        // I boss'a giras eseten max 4 lehet, mert van 3 star + step 0
        if (step < 4 && timer > 7.5f*step)
        {
            stars[step - 1] = Instantiate(star, stars[step-1].transform.position, stars[step-1].transform.rotation, gameObject.transform);
            // Only the third star keeps its dropLoot core.
            if (step-1 < 2)
            {
                stars[step-1].GetComponentInChildren<dropLoot>().core = null;
            }
            spawnTimer = 0f;
            activateStarCur = true;
            SpriteRenderer[] spawnSprites = stars[step-1].transform.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer spr in spawnSprites)
            {
                spr.color = new Color(1f, 1f, 1f, 0f);
            }
            step += 1;
        }

        // After step is incremented, step - 2 indexes the most recently spawned star. The fade
        // runs only while that star exists and still has sprites.
        if (step-2 >= 0 && stars[step-2] && stars[step - 2].transform.GetComponentsInChildren<SpriteRenderer>().Length > 0)
        {
            if (spawnTimer <= 0.4f)
            {
                SpriteRenderer[] spawnSprites = stars[step-2].transform.GetComponentsInChildren<SpriteRenderer>();
                foreach (SpriteRenderer spr in spawnSprites)
                {
                    spr.color = new Color(1f, 1f, 1f, spawnTimer/0.4f);
                }
            }
            // activateStarCur makes the full-alpha reset and activation happen once per spawn.
            if (spawnTimer > 0.4f && activateStarCur)
            {
                SpriteRenderer[] spawnSprites = stars[step-2].transform.GetComponentsInChildren<SpriteRenderer>();
                foreach (SpriteRenderer spr in spawnSprites)
                {
                    spr.color = new Color(1f, 1f, 1f, 1f);
                }
                stars[step-2].GetComponent<star2>().active = true;
                activateStarCur = false;
            }
        }

        timer += Time.deltaTime;
        spawnTimer += Time.deltaTime;
    }
}
