/*
 * Sets the hardware cursor every frame. While gameManager reports loading and the game is not
 * paused, it cycles through the loading frames; otherwise it shows the default texture.
 * gameManager.UIColor 0 picks the default set and 1 picks the green set; any other value leaves
 * the cursor unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cursor : MonoBehaviour
{
    public gameManager myGameManager;
    public Texture2D cursorDefault;
    public Texture2D[] cursorLoading;
    public Texture2D cursorDefaultGreen;
    public Texture2D[] cursorLoadingGreen;
    /// <summary>
    /// Click point, offset 128 pixels right and down from each texture's top-left corner.
    /// </summary>
    Vector2 hotSpot = new Vector2(128f,128f);
    private CursorMode cursorMode = CursorMode.Auto;
    private int loadingCursorCounter;
    /// <summary>
    /// Seconds per loading frame, which gives about 15 frames per second.
    /// </summary>
    private float loadingCursorTick = 0.066f;
    private float loadingCursorTimerCounter;
    private int cursorLoadingLength;


    private void rotateLoadingCursor()
    {
        if(loadingCursorTimerCounter >= loadingCursorTick){
            // Wraps before indexing, so the counter never reaches the array length. The green
            // array uses the same counter and needs at least as many frames as cursorLoading.
            if(loadingCursorCounter >= cursorLoadingLength){
                loadingCursorCounter = 0;
            }

            switch (myGameManager.UIColor)
            {
                case 0:
                    Cursor.SetCursor(cursorLoading[loadingCursorCounter], hotSpot, cursorMode);
                break;
                case 1:
                    Cursor.SetCursor(cursorLoadingGreen[loadingCursorCounter], hotSpot, cursorMode);
                break;
            }

            loadingCursorCounter++;
            loadingCursorTimerCounter = 0;
        }

        loadingCursorTimerCounter += Time.deltaTime;
    }


    // Start is called before the first frame update
    void Start()
    {
        cursorLoadingLength = cursorLoading.Length;
    }

    // Update is called once per frame
    void Update()
    {
        if(myGameManager.isLoading && !myGameManager.isPaused){
            rotateLoadingCursor();
        }else{
            switch (myGameManager.UIColor)
            {
                case 0:
                    Cursor.SetCursor(cursorDefault, hotSpot, cursorMode);
                break;
                case 1:
                    Cursor.SetCursor(cursorDefaultGreen, hotSpot, cursorMode);
                break;
            }
        }
    }
}
