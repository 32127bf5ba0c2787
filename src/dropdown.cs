/*
 * Connects a TMP_Dropdown to one gameManager setting. Start shows the stored value for the setting
 * named by type, which is one of UIColor, Screen, AimMode or JumpMode; any other type string sets
 * nothing. The public set methods copy the dropdown's selected index into gameManager and save the
 * settings. The sound methods play button sounds through AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class dropdown : MonoBehaviour
{ 
    public gameManager myGameManager;
    public string type;

    public GameObject player;


    private AudioManager audioManager;

    public void setUIColor(){
        myGameManager.UIColor = GetComponent<TMP_Dropdown>().value;
        myGameManager.SaveSettings();
        // After a color change, setMaxHP is called again, but only when a player is assigned.
        if(player != null){
            player.GetComponent<playerHP>().setMaxHP();
        }
    }

    public void setScreen(){
        myGameManager.Screen = GetComponent<TMP_Dropdown>().value;

        // Index order maps to modes: 0 is exclusive full screen, 1 is a full-screen window, 2 is a
        // maximized window and 3 is windowed. Any other index stores the setting without changing
        // the mode.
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
        }
        
        myGameManager.SaveSettings();
    }

    public void setAimMode(){
        myGameManager.AimMode = GetComponent<TMP_Dropdown>().value;
        myGameManager.SaveSettings();
    }

    public void setJumpMode(){
        myGameManager.JumpMode = GetComponent<TMP_Dropdown>().value;
        myGameManager.SaveSettings();
    }

    public void clickSound(){
        audioManager.Play("button1", 1);
    }

    public void hoverSound(){
        audioManager.Play("button-hover1", 1);
    }


    // Start is called before the first frame update
    void Start()
    {
        audioManager = AudioManager.instance;

        if(type == "UIColor"){
            GetComponent<TMP_Dropdown>().value = myGameManager.UIColor;
        }
        if(type == "Screen"){
            GetComponent<TMP_Dropdown>().value = myGameManager.Screen;
        }
        if(type == "AimMode"){
            GetComponent<TMP_Dropdown>().value = myGameManager.AimMode;
        }
        if(type == "JumpMode"){
            GetComponent<TMP_Dropdown>().value = myGameManager.JumpMode;
        }

    }
}
