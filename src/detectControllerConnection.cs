/*
 * Every frame, sets gameManager.controllerConnected to true only when at least one joystick name
 * is non-empty.
 */
using UnityEngine;

public class detectControllerConnection : MonoBehaviour
{
    public gameManager myGameManager;
    private bool controllerConnected;

    void Update()
    {
        controllerConnected = false;
        if(Input.GetJoystickNames().Length > 0){
            foreach(string controller in Input.GetJoystickNames()){
                // Unity can list disconnected joysticks with empty names, so ["", ""] counts as no
                // controller.
                if(controller != ""){
                    controllerConnected = true;
                }
            }
        }

        if (controllerConnected)
        {
            myGameManager.controllerConnected = true;
        }else{
            myGameManager.controllerConnected = false;
        }
    }
}
