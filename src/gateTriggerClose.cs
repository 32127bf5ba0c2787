/*
 * Closes its gate the first time the player enters, then removes itself. At Start it destroys
 * itself if the gate does not begin open.
 */
using UnityEngine;

public class gateTriggerClose : MonoBehaviour
{
    public GameObject gate;

    private bool bActivated;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (!bActivated)
            {
                bActivated = true;
                gate.GetComponent<gate>().closeGate();
                Destroy(this.gameObject);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (!gate.GetComponent<gate>().setOpen)
        {
            Destroy(this.gameObject);
        }
    }
}
