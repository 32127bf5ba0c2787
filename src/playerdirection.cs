/*
 * Turns the sprite to face left or right each frame and exposes the side in bRight, skipping while
 * paused or after game over. AimMode 0 compares the mouse with the player's screen position. Modes
 * 1 and 2 read the aim axis or the movement axis. Any other mode leaves the facing unchanged.
 */
using UnityEngine;

public class playerdirection : MonoBehaviour
{
    public bool bRight = true;

    public gameManager myGameManager;
    public GameObject sprite;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (myGameManager.isPaused || myGameManager.isGameOver)
        {
            return;
        }
        if (myGameManager.AimMode == 0)
        {
            Vector3 posOnScreen = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            Vector3 mousePos = Input.mousePosition;
            if (mousePos.x < posOnScreen.x)
            {
                sprite.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                bRight = false;
                return;
            }
            else
            {
                sprite.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                bRight = true;
                return;
            }
        }
        else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
        {
            string axisHori = "AimHorizontal";
            if (myGameManager.AimMode == 2)
            {
                axisHori = "Horizontal";
            }
            // A zero axis matches neither branch, so the last facing and bRight stay when the
            // stick is released.
            if (Input.GetAxisRaw(axisHori) > 0)
            {
                sprite.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                bRight = true;
                return;
            }
            else if (Input.GetAxisRaw(axisHori) < 0)
            {
                sprite.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                bRight = false;
                return;
            }
        }
    }
}
