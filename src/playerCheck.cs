/*
 * Records whether a Player-tagged collider is inside this trigger, and keeps that collider until
 * it exits.
 */
using UnityEngine;

public class playerCheck : MonoBehaviour
{
    public bool bPlayerDetected;
    public Collider2D player;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            bPlayerDetected = true;
            player = collider;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            bPlayerDetected = false;
            player = null;
        }
    }
}
