/*
 * Toggle switch. setLeverState flips state and updates the animator, and both gates and player
 * contact call it. A player entry flips the lever only if more than 0.5 s have passed since the
 * last flip and the player has left the trigger since then.
 */
using UnityEngine;

public class lever : MonoBehaviour
{
    public Animator animator;
    public bool state;

    private bool bPlayerTrigger;

    private AudioManager audioManager;
    private float pushLeverCooldown = 0.5f;

    public void setLeverState()
    {
        state = !state;
        animator.SetBool("state", state);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (!bPlayerTrigger)
            {

                if (pushLeverCooldown > 0.5f)
                {
                    setLeverState();
                    AudioManager.instance.Play("button-hover1", 1);
                    bPlayerTrigger = true;
                    pushLeverCooldown = 0f;
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (bPlayerTrigger)
            {
                bPlayerTrigger = false;
            }
        }
    }

    void Update()
    {
        pushLeverCooldown += Time.deltaTime;
    }
}
