/*
 * Moves the camera toward the player each physics step by a fraction of the gap. X always follows.
 * Y starts following only outside a band around a fixed offset and stops once nearly recentered.
 */
using UnityEngine;

public class cameraMovement : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject player;
    private Vector3 move = new Vector3(0f, 0f, 0f);
    private float cameraAcceleration = 3f;

    private float yDelta;
    private bool moveY;
    private float yCameraPos = 3f;

    private float limitTop = 8f;
    private float limitBot = -1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        if (myGameManager.isPaused)
        {
            return;
        }
        // Example: with the player 10 above the camera, yDelta is 13, beyond 8, so Y chases until
        // yDelta is under 0.1.
        yDelta = yCameraPos + player.transform.position.y - this.gameObject.transform.position.y;
        if (yDelta > limitTop || yDelta < limitBot)
        {
            moveY = true;
        } else if (Mathf.Abs(yDelta) < 0.1f)
        {
            moveY = false;
        }
        if (moveY)
        {
            move.y = yDelta;
        } else
        {
            move.y = 0f;
        }
        move.x = player.transform.position.x - this.gameObject.transform.position.x;
        // Each step closes 3 × fixedDeltaTime of the gap, which is 6% at 0.02 s.
        this.gameObject.transform.position += move * Time.fixedDeltaTime * cameraAcceleration;
    }
}
