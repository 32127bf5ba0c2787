/*
 * In Awake, sets Unity's fullscreen mode from the integer Screen setting on gameManager.
 */
using UnityEngine;

public class screenMode : MonoBehaviour
{
    public gameManager myGameManager;
    void Awake()
    {
        // 0 exclusive fullscreen, 1 fullscreen window, 2 maximized window, 3 windowed; any other
        // value leaves the mode unchanged.
        switch (myGameManager.Screen)
        {
            case 0:
            Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
            break;
             case 1:
            Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
            break;
             case 2:
            Screen.fullScreenMode = FullScreenMode.MaximizedWindow;
            break;
             case 3:
            Screen.fullScreenMode = FullScreenMode.Windowed;
            break;
            default:
            break;
        }
    }
}
