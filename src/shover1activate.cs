/*
 * Hides the boss at start. When the player enters this trigger, it locks player controls,
 * activates the boss and destroys itself, so the encounter starts once.
 */
using UnityEngine;

public class shover1activate : MonoBehaviour
{
    //start
    //Connections
    public GameObject shover;
    
    //script Connections
    public gameManager myGameManager;
    //functions
    //Physics
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            //lock player controls
            myGameManager.lockPlayerControls = true;
            shover.SetActive(true);
            Destroy(gameObject);
        }
    }
    void Start()
    {
        shover.SetActive(false);
    }
}
