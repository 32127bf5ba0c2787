/*
 * Puts UI focus on selectedObject when enabled, when the selectThisGameObject method is called,
 * and on the frame a controller becomes connected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class setSelectedGameObject : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject selectedObject;
    bool bConnected;

    void selectGameObject()
    {
        if(selectedObject != null){
            // Clearing first makes the EventSystem send select events even if this object already
            // had focus.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(selectedObject);
            if(selectedObject.GetComponent<buttons>()) selectedObject.GetComponent<buttons>().setButtonGray();
        }
    }

    public void selectThisGameObject(GameObject thisGameObject = null)
    {
        if(thisGameObject != null){
            selectedObject = thisGameObject;
            selectGameObject();
        }
    }
       
    void OnEnable()
    {
        selectGameObject();
    }

    /// <summary>
    /// bConnected holds last frame's state, so focus is set only on the transition to connected,
    /// not every frame.
    /// </summary>
    void Update()
    {
        if(myGameManager.controllerConnected){
            if(bConnected==false){
                selectGameObject();
            }
            bConnected = true;
        }
        else{
            bConnected = false;
        }
    }
}
