/*
 * Works as an edge detector. bTurn becomes true only once every Ground collider inside has left,
 * using a counter so overlapping ground pieces don't clear it early.
 */
using UnityEngine;

public class groundCheck : MonoBehaviour
{
    public bool bTurn;

    private int countTriggerMoves = 0;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        //check if ground was triggered
        if (collider.gameObject.CompareTag("Ground"))
        {
            bTurn = false;
            countTriggerMoves += 1;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        //check how many triggers have been left
        if (collider.gameObject.CompareTag("Ground"))
        {
            // Example: two touching ground tiles give a count of 2. Leaving one keeps bTurn false,
            // and leaving both sets it.
            countTriggerMoves -= 1;
            if (countTriggerMoves < 1)
            {
                bTurn = true;
            }
        }

        
    }
}
