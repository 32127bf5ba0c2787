using UnityEngine;

/// <summary>
/// Applies the game manager's FOV as the orthographic size, so it only affects an orthographic
/// camera.
/// </summary>
public class cameraFOV : MonoBehaviour
{
    public gameManager myGameManager;

    /// <summary>
    /// Public so the FOV can be reapplied after the setting changes; Start only applies it once.
    /// </summary>
    public void setFOV()
    {
        this.gameObject.GetComponent<Camera>().orthographicSize = myGameManager.FOV;
    }

    // Start is called before the first frame update
    void Start()
    {
        setFOV();
    }
}
