/*
 * Handlers for settings sliders: each writes the slider value into gameManager, saves the settings
 * and shows the value with two decimals. Start loads the stored value into the slider chosen by
 * type and calls its handler once, so the label, audio and camera match the saved settings.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Globalization;

public class slider : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject textObject;
    public string type;
    GameObject[] gameCamera;

    private AudioManager audioManager;

    public void sliderMusic()
    {
        myGameManager.musicVolume = GetComponent<Slider>().value;
        myGameManager.SaveSettings();
        // InvariantCulture keeps the decimal separator a period whatever the system locale.
        textObject.GetComponent<TextMeshProUGUI>().text = GetComponent<Slider>().value.ToString("F2", CultureInfo.InvariantCulture);
        audioManager.setMusicVolume();
    }
    public void sliderSound()
    {
        myGameManager.soundVolume = GetComponent<Slider>().value;
        myGameManager.SaveSettings();
        textObject.GetComponent<TextMeshProUGUI>().text = GetComponent<Slider>().value.ToString("F2", CultureInfo.InvariantCulture);
    } 
    public void sliderFOV()
    {   
        // The slider value maps to FOV as 5 + value * 0.5, so 50 gives 30.
        myGameManager.FOV = 5 + (GetComponent<Slider>().value * .5f);
        myGameManager.SaveSettings();
        textObject.GetComponent<TextMeshProUGUI>().text = (5 + (GetComponent<Slider>().value * .5f)).ToString("F2", CultureInfo.InvariantCulture);
        // gameCamera is only filled in Start for the FOV slider; on other sliders it stays null
        // and the camera step is skipped.
        if (gameCamera != null && gameCamera.Length > 0)
        {
            if(gameCamera[0].GetComponent<cameraFOV>() != null) gameCamera[0].GetComponent<cameraFOV>().setFOV();
        }  
    }
    public void clickSound()
    {
        audioManager.Play("button1",1.0f);
    }
    public void hoverSound()
    {
        audioManager.Play("button-hover1",1.0f);
    }
    void Start()
    {
        audioManager = AudioManager.instance;
        if(type == "Music")
        {
            GetComponent<Slider>().value = myGameManager.musicVolume;
            sliderMusic();
        }

        if(type == "Sound")
        {
            GetComponent<Slider>().value = myGameManager.soundVolume;
            sliderSound();
        }

        if(type == "FOV")
        {
            gameCamera = GameObject.FindGameObjectsWithTag("MainCamera");
            // Inverse of the mapping in sliderFOV: a stored FOV of 30 gives (30 - 5) * 2 = 50.
            GetComponent<Slider>().value = (myGameManager.FOV-5) * 2;
            sliderFOV();
        }
    }

   
}
