/*
 * Opens a command overlay when the keys C, H, E, A, T, S are pressed in order with no gap of more
 * than two seconds, and pauses the game manager. On Submit it runs the typed command: restore HP,
 * add a million extracted score and save, or move the player to the origin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class cheats : MonoBehaviour
{
    public GameObject input;
    public GameObject inputField;
    public TMP_InputField inputFieldText;
    public gameManager myGameManager;

    private bool overlayVisible = false;
    private int counter = 0;
    private float timer = 0;

    void givehp()
    {
        if (GameObject.FindWithTag("Player"))
        {
            GameObject.FindWithTag("Player").GetComponent<playerHP>().setHP(1000, false);
        }
    }

    void givescore()
    {
        myGameManager.extractedScore += 1000000;
        myGameManager.SaveScores();
    }

    void resetpos()
    {
        if (GameObject.FindWithTag("Player"))
        {
            GameObject.FindWithTag("Player").transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 2)
        {
            counter = 0;
            timer = 0;
        }

        // && binds tighter than ||, so the overlayVisible check applies only to the first key, C.
        // Each later key advances the sequence only when counter equals its position.
        if (!overlayVisible && Input.GetKeyDown(KeyCode.C) && counter == 0 ||
            Input.GetKeyDown(KeyCode.H) && counter == 1 ||
            Input.GetKeyDown(KeyCode.E) && counter == 2 ||
            Input.GetKeyDown(KeyCode.A) && counter == 3 ||
            Input.GetKeyDown(KeyCode.T) && counter == 4 ||
            Input.GetKeyDown(KeyCode.S) && counter == 5)
        {
            counter++;
            timer = 0;
        }

        if (counter == 6)
        {
            overlayVisible = true;
            input.SetActive(true);
            myGameManager.isPaused = true;
            EventSystem.current.SetSelectedGameObject(null);
            // Clearing the selection first makes the field receive a fresh select even if it was
            // already selected.
            EventSystem.current.SetSelectedGameObject(inputField);
            counter = 0;
            timer = 0;
        }

        if (Input.GetButtonDown("Cancel"))
        {
            overlayVisible = false;
            input.SetActive(false);
            inputFieldText.text = "";
        }

        if (Input.GetButtonDown("Submit"))
        {
            // Unknown text does nothing. After any Submit the field is cleared and reselected, so
            // another command can be typed.
            switch (inputFieldText.text)
            {
                default:
                    break;

                case "givehp":
                    givehp();
                    break;

                case "givescore":
                    givescore();
                    break;

                case "resetpos":
                    resetpos();
                    break;
            }
            inputFieldText.text = "";
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(inputField);
        }

        // timer counts scaled time, so the two-second window of the key sequence does not advance
        // while Time.timeScale is 0.
        timer += Time.deltaTime;
    }
}
