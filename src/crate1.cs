/*
 * Drops a crate at a constant 10 units per second until its bottom trigger touches ground, an
 * enemy or the player, and stops it while any of them is below. Movement is skipped when the
 * player is more than 100 units away, the game is paused, or the crate's health is zero.
 */
using UnityEngine;

public class crate1 : MonoBehaviour
{
    public GameObject triggerBottom;
    public gameManager myGameManager;

    Rigidbody2D thisRigidbody;
    private float gravity = 10.0f;

    Vector3 move;

    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (myGameManager.playerDistance(gameObject.transform.position) > 100.0f || myGameManager.isPaused) { return; }
        if (GetComponent<enemyHP>().curHealth <= 0) { return; }

        fall();
        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }

    void fall() {
        if (triggerBottom.GetComponent<colliderCheck>().bGround || triggerBottom.GetComponent<colliderCheck>().bEnemy || triggerBottom.GetComponent<colliderCheck>().bPlayer) {
            move = new Vector3(0, 0, 0);
        } else {
            move = new Vector3(0, -1.0f * gravity, 0);
        }
    }
}
