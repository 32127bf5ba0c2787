/*
 * Handles a menu button's feedback and actions. Pointer and navigation events play sounds and set
 * the label, the first child's text, to white or gray, while Update pulses the label between white
 * and gray while the EventSystem has this button selected. The action methods wired to the button
 * change game manager state, show or hide the hideObject/showObject pair, start a run, or save and
 * return to the main menu. Timers use unscaled time, so they keep running while Time.timeScale is
 * 0 on the pause screens.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class buttons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, ISelectHandler, IDeselectHandler, ISubmitHandler
{
    public gameManager myGameManager;

    public GameObject hideObject;
    public GameObject showObject;
    public bool bCancelButton = false;

    Color white = Color.white;
    Color gray = Color.gray;

    AudioManager audioManager;

    private float timer;
    private bool bColorFlashing;
    private bool bSelected;

    private float timerCounter;

    public void OnSubmit(BaseEventData eventData)
    {
        audioManager.Play("button1", 1f);
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = white;
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (audioManager)
        {
            // audioManager is assigned only in Start, so a selection that arrives before then
            // plays no sound.
            audioManager.Play("button-hover1", 1f);
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = white;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        audioManager.Play("button-hover1", 1f);
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = gray;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = white;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        audioManager.Play("button1", 1f);
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = white;
    }

    public void setButtonGray()
    {
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = gray;
    }

    public void buttonResume()
    {
        myGameManager.isPaused = false;
        toggleActive();
        Time.timeScale = 1;
    }

    public void toggleActive()
    {
        if (hideObject)
        {
            hideObject.SetActive(false);
        }
        if (showObject)
        {
            showObject.SetActive(true);
        }
    }

    public void buttonPlay()
    {
        myGameManager.levelDepth = 1;
        myGameManager.score = 1000;
        // Resets the run values. The weather index is drawn from 0 to weatherThemes.Length - 1,
        // because the int overload of Random.Range excludes the upper bound.
        myGameManager.gameWeather = Random.Range(0, myGameManager.weatherThemes.Length);
        // Start stats must be rebuilt before maxHP is read, or the player would start with the
        // previous run's maximum.
        stats.instance.setStartStats();
        myGameManager.playerHP = stats.instance.getStat("maxHP");
    }

    public void buttonExit()
    {
        // Exit presses within 0.3 seconds of the button being enabled are ignored.
        if (timerCounter < 0.3f)
        {
            return;
        }
        // The run score is added to the total before saving, unless the game-over or win screen
        // has added it already, and the current run's materials are cleared before the loadout
        // snapshot is written.
        if (!myGameManager.isGameOver && !myGameManager.isGameWon) myGameManager.totalScore += myGameManager.score;
        MatsManager.instance.clearCurrentMats();
        myGameManager.SaveScores();
        myGameManager.SaveLoadout();
        // The pause, game-over and win screens leave time stopped; the menu runs at normal speed,
        // as after buttonResume (ingameMenu sets the time scale from isPaused until the load).
        myGameManager.isPaused = false;
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    public void buttonQuit()
    {
        Application.Quit();
    }

    public void loadOutStatOverlay(string category)
    {
        showObject.GetComponent<loadoutOverlay>().category = category;
        showObject.GetComponent<loadoutOverlay>().initLoadOutOverlay();
    }

    public void loadOutMenuText()
    {
        showObject.GetComponent<loadoutMenu>().setButtonText();
    }

    public void loadUnlockableItems(string category)
    {
        showObject.GetComponent<unlockLoadout>().category = category;
        showObject.GetComponent<unlockLoadout>().initUnlockLoadoutOverlay();
    }

    private void OnEnable()
    {
        bSelected = false;
        // Clearing the counter here restarts the exit delay each time the menu is shown.
        timerCounter = 0f;
    }

    void Start()
    {
        audioManager = AudioManager.instance;
    }

    // Update is called once per frame
    void Update()
    {
        //Functions if bCancelButton is true
        if (bCancelButton)
        {
            // Cancel toggles objects only when this button is flagged as a cancel button and at
            // least one target object is set.
            if (Input.GetButtonDown("Cancel"))
            {
                if (hideObject || showObject)
                {
                    toggleActive();
                }
            }
        }

        //if button is selected
        if (gameObject == EventSystem.current.currentSelectedGameObject)
        {
            bSelected = true;
        }
        else
        {
            bSelected = false;
        }

        //if bool = true, flashing acts
        if (bSelected)
        {
            // Lerp clamps t to the range 0–1, so the label goes from white at timer 0 to gray at
            // 0.5 and back, one full pulse per second.
            transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = Color.Lerp(white, gray, timer / 0.5f);

            // The direction flips once the timer passes either end, so the timer overshoots 0 or
            // 0.5 by at most one frame's step.
            if (timer > 0.5f)
            {
                bColorFlashing = true;
            }

            else if (timer < 0f)
            {
                bColorFlashing = false;
            }

            if (bColorFlashing)
            {
                timer -= Time.unscaledDeltaTime;
            }

            else
            {
                timer += Time.unscaledDeltaTime;
            }
        }

        timerCounter += Time.unscaledDeltaTime;
    }
}
