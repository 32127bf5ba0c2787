/*
 * Loot pickup. On first player contact it destroys itself, plays a sound, pauses the game, sets
 * the looting flag and has the game manager show the loot UI, which closeLootUI later reverses.
 */
using UnityEngine;

public class loot : MonoBehaviour
{
    public gameManager myGameManager;
    private AudioManager audioManager;
    private bool triggered;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (!triggered)
            {
                Destroy(this.gameObject);
                audioManager.Play("heal1", 1);
                myGameManager.isPaused = true;
                myGameManager.isLooting = true;
                myGameManager.toggleLootUI(true);
                triggered = true;
            }
        }
    }

    void Start()
    {
        audioManager = AudioManager.instance;
    }
}
