/*
 * Shows a loading overlay that loads the LevelGenerated scene asynchronously when enabled,
 * stretching a bar with the load progress while the logo pulses. Start resets the scale and hides
 * the overlay, and bDisableOnStart makes the first OnEnable do nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loadingScreen : MonoBehaviour
{
    public GameObject loadingBar;
    public GameObject logo;
    public gameManager myGameManager;
    private float timer;
    private bool bFadeIn = true;
    private bool bDisableOnStart = true;


    IEnumerator loadNextLevel()
    {
        AsyncOperation loadLevel = SceneManager.LoadSceneAsync("LevelGenerated");

        while(!loadLevel.isDone){
            // The bar width is 200 times the progress. Unity's progress stops at 0.9 until the
            // scene activates, so the bar reaches about 180 before the switch.
            loadingBar.GetComponent<RectTransform>().sizeDelta = new Vector2(200 * loadLevel.progress,0);
            yield return null;
        }
    }

    void Start()
    {
        gameObject.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        gameObject.SetActive(false);
    }

    // begin when enabled 
    void OnEnable()
    {   
        // wont run on first scene after program start 
        if(bDisableOnStart){
            bDisableOnStart = false;
            return;
        }
        StartCoroutine(loadNextLevel());
    }

    void Update()
    {

        if(bFadeIn){
            logo.GetComponent<Image>().color = new Color(1,1,1, globalFunctions.EaseInQuad(0, 1, timer / 1.5f));
        }else{
            logo.GetComponent<Image>().color = new Color(1,1,1, globalFunctions.EaseOutQuad(1, 0, timer / 1.5f));
        }
        


        // Flips direction every 1.5 seconds, so the logo fades in over 1.5 seconds and out over
        // the next 1.5.
        if(timer > 1.5f){
            bFadeIn = !bFadeIn;
            timer = 0;
        }

        timer += Time.deltaTime;
    }

}
