/*
 * Drives a gate's open state from an enemy whose destruction opens it, a lever whose state is
 * copied every frame, or direct openGate and closeGate calls. It mirrors that state into the
 * animator and collider. When an enemy is assigned, Start drops the lever link. Each change plays
 * a door sound at (20 - distance) / 20 volume, for example 0.75 at 5 units, reaching zero at 20
 * units.
 */
using UnityEngine;

public class gate : MonoBehaviour
{
    public gameManager myGameManager;
    public Animator animator;
    public BoxCollider2D thisCollider;
    public bool setOpen;
    public GameObject enemy;
    public GameObject lever;
    private AudioManager audioManager;
    private float audiovolume;

    private bool open = false;
    private bool prevOpen = false;
    private bool bEnemy = false;
    private bool stateActive = false;

    public void closeGate()
    {
        stateActive = true;
        if (this.lever != null)
        {
            // With a lever, both open and close just toggle the lever, and the gate follows it on
            // the next Update.
            this.lever.GetComponent<lever>().setLeverState();
        }
        else
        {
            open = false;
        }
    }

    public void openGate()
    {
        stateActive = true;
        if (this.lever != null)
        {
            this.lever.GetComponent<lever>().setLeverState();
        }
        else
        {
            open = true;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (enemy != null)
        {
            bEnemy = true;
            lever = null;
        }

        if (setOpen)
        {
            if (lever != null)
            {
                lever.GetComponent<lever>().setLeverState();
            }
            else
            {
                open = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A gate with no enemy, no lever, no setOpen and no request skips the update, keeping its
        // animator and collider as set in the scene.
        if (bEnemy == false && lever == null && setOpen == false && stateActive == false)
        {
            return;
        }

        if (bEnemy == true && enemy == null)
        {
            open = true;
        }

        if (lever != null)
        {
            open = lever.GetComponent<lever>().state;
        }

        animator.SetBool("open", open);
        thisCollider.enabled = !open;

        if (open != prevOpen)
        {
            audiovolume = (20 - myGameManager.playerDistance(this.transform.position)) / 20;
            if (audiovolume < 0)
            {
                audiovolume = 0;
            }
            AudioManager.instance.Play("door-close1", audiovolume);
        }
        prevOpen = open;
    }
}
