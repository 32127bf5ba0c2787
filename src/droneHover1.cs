/*
 * Bobs an object up and down at a fixed speed between plus and minus heightLimit around its start
 * height through a Rigidbody2D, and holds still while paused or when the player is over 100 units
 * away.
 */
using UnityEngine;

public class droneHover1 : MonoBehaviour
{
    public gameManager myGameManager;
    public float heightLimit = 0.5f;
    
    // Rigidbody
    private Rigidbody2D thisRigidbody;
    private Vector3 move;
    private string direction = "up";
    private float velocity = 0.5f;
    /// <summary>
    /// Running offset from the start height; direction flips only after the offset passes a limit,
    /// so it can overshoot by up to one step.
    /// </summary>
    private float height = 0;
	
	// Use this for initialization
	void Start ()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
	}
	
	void FixedUpdate ()
    {
        if (myGameManager.playerDistance(transform.position) > 100 || myGameManager.isPaused)
        {
            return;
        }

        if (direction == "up")
        {
            velocity = Mathf.Abs(velocity);
        } else
        {
            velocity = Mathf.Abs(velocity) * -1;
        }

        height += velocity * Time.fixedDeltaTime;

        if (height > heightLimit)
        {
            direction = "down";
        } else if (height < heightLimit * -1)
        {
            direction = "up";
        }

        move = new Vector3(0, velocity, 0);

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
