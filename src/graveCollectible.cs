/*
 * On first player contact it adds the stored grave score to the current score, clears the grave's
 * depth and score, plays a sound and destroys the parent object along with itself.
 */
using UnityEngine;

public class graveCollectible : MonoBehaviour
{
    public gameManager myGameManager;
    private bool destroyed = false;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (!destroyed)
            {
                myGameManager.score += myGameManager.graveScore;
                myGameManager.graveDepth = 0;
                myGameManager.graveScore = 0;
                AudioManager.instance.Play("heal1", 1);
                destroyed = true;
                Destroy(this.transform.parent.gameObject);
            }
        }
    }
}
