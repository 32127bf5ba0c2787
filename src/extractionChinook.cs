/*
 * Flies the extraction helicopter from 100 right and 55.5 up of the extraction spot to 5 units
 * above it, easing out over 3 s while its 15-degree tilt levels off. chinookPosition must run
 * first to anchor both points on the spot and set the start pose. FixedUpdate then advances the
 * timers and writes position and rotation each step. The first player contact marks the game won
 * and paused.
 */
using UnityEngine;

public class extractionChinook : MonoBehaviour
{
    public gameManager myGameManager;
    private Vector3 chinookStartPos = new Vector3(100f, 55.5f, 0f);
    private Vector3 chinookLandPos = new Vector3(0f, 5f, 0f);
    private Vector3 chinookStartRot = new Vector3(0f, 0f, 15f);
    private Vector3 chinookLandRot = new Vector3(0f, 0f, 0f);
    private float chinookArrivalTime = 3f;
    private float rotationLimit = 1.5f;
    private Vector3 move;
    private Vector3 rotate;
    private float chinookTimer;
    private float rotationTimer;
    private bool bWin;

    public void chinookPosition(Vector3 point)
    {
        chinookStartPos = chinookStartPos + point;
        chinookLandPos = chinookLandPos + point;
        this.gameObject.transform.position = chinookStartPos;
        this.gameObject.transform.rotation = Quaternion.Euler(chinookStartRot);
    }

    private void chinookFlight()
    {
        move = new Vector3(
            globalFunctions.EaseOutCubic(chinookStartPos.x, chinookLandPos.x, chinookTimer / chinookArrivalTime),
            globalFunctions.EaseOutCubic(chinookStartPos.y, chinookLandPos.y, chinookTimer / chinookArrivalTime),
            0f
        );
        rotate = new Vector3(0f, 0f, globalFunctions.EaseOutQuad(chinookStartRot.z, chinookLandRot.z, rotationTimer / rotationLimit));
        // The tilt timer only advances once the flight timer reaches 3 - 1.5 = 1.5 s, so the
        // helicopter levels out during the final 1.5 s. Both timers are clamped, so it comes to
        // rest in the landing pose.
        if (rotationTimer >= rotationLimit)
        {
            rotationTimer = rotationLimit;
        }
        else if (chinookTimer >= chinookArrivalTime - rotationLimit)
        {
            rotationTimer += Time.fixedDeltaTime;
        }

        if (chinookTimer < chinookArrivalTime)
        {
            chinookTimer += Time.fixedDeltaTime;
        }
        else
        {
            chinookTimer = chinookArrivalTime;
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (!bWin)
            {
                myGameManager.isGameWon = true;
                myGameManager.isPaused = true;
                bWin = true;
            }
        }
    }

    private void FixedUpdate()
    {
        chinookFlight();
        this.gameObject.transform.position = move;
        this.gameObject.transform.rotation = Quaternion.Euler(rotate);
    }
}
