using UnityEngine;

/// <summary>
/// Ground and player probe that counts ground contacts so overlapping ground pieces do not clear
/// the flag early.
/// </summary>
public class fallCheck : MonoBehaviour
{
    public bool bGround;
    public bool bPlayer;

    private int countTriggerMoves = 0;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        //check if ground was triggered
        if (collider.tag == "Ground")
        {
            bGround = true;
            countTriggerMoves += 1;
        }

        //check if Player was triggered
        if (collider.tag == "Player")
        {
            bPlayer = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        //check how many triggers have been left
        if (collider.tag == "Ground")
        {
            countTriggerMoves -= 1;
            // bGround is cleared only when the last ground piece has left.
            if (countTriggerMoves < 1)
            {
                bGround = false;
            }
        }

        //check if Player has left trigger
        if (collider.tag == "Player")
        {
            bPlayer = false;
        }
    }
}
