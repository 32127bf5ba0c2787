using UnityEngine;

public class grave : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject child;

    // Start is called before the first frame update
    void Start()
    {
        // Shows the grave only on the level depth where it was recorded.
        if (myGameManager.graveDepth == myGameManager.levelDepth)
        {
            child.SetActive(true);
        }
        else
        {
            child.SetActive(false);
        }
    }
}
