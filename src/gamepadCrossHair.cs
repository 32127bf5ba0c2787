/*
 * Every frame, shows the crosshair container only for AimMode 1 or 2. It swaps the crosshair for
 * the reloading sprite while gameManager is loading. It tints both sprites with gameManager's
 * yellow for UIColor 0 or green for UIColor 1. Last, it sets the container's rotation from its
 * parent's rotation.
 */
using UnityEngine;

public class gamepadCrossHair : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject container;
    public GameObject crosshair;
    public GameObject reloading;

    void Update()
    {
        if(myGameManager.AimMode == 1 || myGameManager.AimMode == 2){
            container.SetActive(true);
        }else{
            container.SetActive(false);
        }


        // Exactly one of the two sprites is active at any time.
        if(myGameManager.isLoading){
            crosshair.SetActive(false);
            reloading.SetActive(true);
        }else{
            crosshair.SetActive(true);
            reloading.SetActive(false);
        }

        switch (myGameManager.UIColor)
        {
            case 0:
                crosshair.GetComponent<SpriteRenderer>().color = myGameManager.yellow;
                reloading.GetComponent<SpriteRenderer>().color = myGameManager.yellow;
            break;
            case 1:
                crosshair.GetComponent<SpriteRenderer>().color = myGameManager.green;
                reloading.GetComponent<SpriteRenderer>().color = myGameManager.green;
            break;
        }


        this.container.transform.rotation = Quaternion.Euler(0, 0, this.transform.parent.rotation.z * -1);
    }
}
