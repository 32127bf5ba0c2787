/*
 * Rotates the arm each frame to aim at the mouse or along a stick direction, and skips while
 * paused or after game over. getAngle turns an x/y offset into a z angle in degrees. Aiming left
 * is drawn by a 180° Y turn, so left-hand angles are measured in the mirrored frame. In the stick
 * modes the last pose stays when the stick is released.
 */
using UnityEngine;

public class playerArm : MonoBehaviour
{
    public gameManager myGameManager;


    private float directionY;
    /// <summary>
    /// Takes the arctangent of x over y, converts it from radians to degrees, then shifts it by
    /// quadrant. Examples: (1, 1) gives 45, then 90 − 45 = 45. (−1, 1) gives −45, then 90 + (−45) =
    /// 45, the same upward angle for the mirrored left side. (1, −1) gives −45, then −90 − (−45) =
    /// −45.
    /// </summary>
    private float getAngle(float ankathete = 0, float gegenkathete = 0)
    {
        float resultAngle;
        // With y at 0 the division gives ±infinity or NaN for 0/0; the callers replace those cases
        // for sticks and skip 0/0 for the mouse.
        resultAngle = Mathf.Atan(ankathete / gegenkathete);
        resultAngle = resultAngle * 57.29578f;
        if(ankathete < 0 && gegenkathete < 0)
        {
            resultAngle = -90 + resultAngle;
        } else if(ankathete < 0 && gegenkathete > 0)
        {
            resultAngle = 90 + resultAngle;
        } else if(ankathete > 0 && gegenkathete < 0)
        {
            resultAngle = -90 - resultAngle;
        } else
        {
            resultAngle = 90 - resultAngle;
        }

        return resultAngle;
    }

    // Update is called once per frame
    void Update()
    {
        if (myGameManager.isPaused || myGameManager.isGameOver)
        {
            return;
        }
        float ax = 0;
        float ay = 0;
        if (myGameManager.AimMode == 0)
        {
            Vector3 posOnScreen = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            Vector3 mousePos = Input.mousePosition;
            ax = mousePos.x - posOnScreen.x;
            ay = mousePos.y - posOnScreen.y;
            // With the mouse right on the arm there is no direction, so the last pose is kept.
            if (ax == 0 && ay == 0) { return; }
            float angleToMouse = getAngle(ax, ay);
            if (mousePos.x < posOnScreen.x)
            {
                this.gameObject.transform.rotation = Quaternion.Euler(0f, 180f, angleToMouse);
                return;
            }
            else
            {
                this.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, angleToMouse);
                return;
            }
        } else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
        {
            string axisHori = "AimHorizontal";
            string axisVerti = "AimVertical";
            if (myGameManager.AimMode == 2)
            {
                axisHori = "Horizontal";
                axisVerti = "Vertical";
            }
            ax = Input.GetAxisRaw(axisHori);
            ay = Input.GetAxisRaw(axisVerti);
            // Pure axis inputs take fixed angles. (0, −1) would come out as 90, the same as up, so
            // down is set to 270. Pure left is set to 0 because directionY already turns the arm
            // around.
            float angleToMouse = getAngle(ax, ay);
            if(Input.GetAxisRaw(axisHori) < 0 && Input.GetAxisRaw(axisVerti) == 0)
            {
                angleToMouse = 0;
            }
            else if(Input.GetAxisRaw(axisHori) == 0 && Input.GetAxisRaw(axisVerti) > 0)
            {
                angleToMouse = 90;
            }
            else if (Input.GetAxisRaw(axisHori) == 0 && Input.GetAxisRaw(axisVerti) < 0)
            {
                angleToMouse = 270;
            }
            // With no horizontal input, directionY keeps its previous value, so vertical aiming
            // stays on the current side.
            if (Input.GetAxisRaw(axisHori) < 0)
            {
                directionY = 180f;
            }
            else if (Input.GetAxisRaw(axisHori) > 0)
            {
                directionY = 0f;
            }
            if (Input.GetAxisRaw(axisHori) != 0 || Input.GetAxisRaw(axisVerti) != 0)
            {
                this.gameObject.transform.rotation = Quaternion.Euler(0f, directionY, angleToMouse);
            }
        }
    }
}
