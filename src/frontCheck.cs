using UnityEngine;

/// <summary>
/// Front probe; unlike the counting probes, any exit clears the flag, even while another obstacle
/// is still inside.
/// </summary>
public class frontCheck : MonoBehaviour
{
    public bool bTurn;
    public bool bPlayer;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        //check if gounrd or enemy was triggered
        if (collider.tag == "Ground" || collider.tag == "Enemy")
        {
            bTurn = true;
        }

        //check if Player was triggered
        if (collider.tag == "Player")
        {
            bPlayer = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        //check if gounrd or enemy has left trigger
        if (collider.tag == "Ground" || collider.tag == "Enemy")
        {
            bTurn = false;
        }

        //check if Player has left trigger
        if (collider.tag == "Player")
        {
            bPlayer = false;
        }
    }
}
