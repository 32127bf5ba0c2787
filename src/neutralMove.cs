/*
 * Moves this body back and forth along x when orientation is set, otherwise along y, at 5 units
 * per second, starting in a random direction. It stands still while either front check sees the
 * player and turns around when either one reports a turn.
 */
using UnityEngine;

public class neutralMove : MonoBehaviour
{
    public bool orientation;
    public GameObject frontCheck1;
    public GameObject frontCheck2;
    public gameManager myGameManager;

    private Rigidbody2D thisRigidbody;
    private Vector3 move;
    private float direction = -1;
    private float speed = 5.0f;

    void moveX()
    {
        move.x = direction * speed;
    }

    void moveY()
    {
        move.y = direction * speed;
    }

    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();

        if(Random.Range(0,2) > 0)
        {
            direction *= -1;
        }
    }

    void FixedUpdate()
    {
        // Skips movement when the player is more than 100 units away or the game is paused.
        if(myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused) { return; }

        if (frontCheck1.GetComponent<frontCheck>().bPlayer || frontCheck2.GetComponent<frontCheck>().bPlayer) { return; }
        if (frontCheck1.GetComponent<frontCheck>().bTurn || frontCheck2.GetComponent<frontCheck>().bTurn)
        {
            direction *= -1;
        }

        if (orientation) { moveX(); }
        else { moveY(); }

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
