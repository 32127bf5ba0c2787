/*
 * Reports whether the trigger overlaps any Ground or Enemy collider. It counts enters and exits,
 * so one exit does not clear the flag while another overlap remains.
 */
using UnityEngine;

public class playerTrigger : MonoBehaviour
{
    public bool bCollided;

    private int countTriggerMoves;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Ground") || collider.gameObject.CompareTag("Enemy"))
        {
            bCollided = true;
            countTriggerMoves += 1;
        }
    }
    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Ground") || collider.gameObject.CompareTag("Enemy"))
        {
            countTriggerMoves -= 1;
            if(countTriggerMoves < 1)
            {
                bCollided = false;
            }
        }
    }
}
