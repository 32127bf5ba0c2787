/*
 * Opens a door while the player stands in its outer trigger. Once the player has stayed about 0.75
 * s, the door stays open and the inner trigger can end the level. Ending the level stores the
 * player's HP, raises levelDepth, pauses the game and shows the loading bar, and happens only
 * once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class nextLevel : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject outerTrigger;
    public GameObject innerTrigger;
    public Animator animator;

    private bool bLoadNextLevel = false;
    private bool bWinSceneLoaded = false;
    private bool bAudioOpen = false;
    private float timer;
    private GameObject loadingBar;

    void loadWinScene()
    {
        if (bLoadNextLevel && !bWinSceneLoaded)
        {
            bWinSceneLoaded = true;
            myGameManager.playerHP = GameObject.FindWithTag("Player").GetComponent<playerHP>().getHP();
            myGameManager.levelDepth++;
            myGameManager.isPaused = true;
            loadingBar.SetActive(true);
        }
    }

    void Awake()
    {
        // FindWithTag only finds active objects, so the loading bar must be active when this
        // object awakes.
        loadingBar = GameObject.FindWithTag("LoadingBar");
        loadingBar.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    void Update()
    {
        // Time in the outer trigger grows while the player is there and shrinks after they leave,
        // so short visits do not add up.
        if (outerTrigger.GetComponent<playerCheck>().bPlayerDetected) { timer += Time.deltaTime; }
        else if (timer > 0) { timer -= Time.deltaTime; }
        else { timer = 0; }

        if (timer > 0.75f) { bLoadNextLevel = true; }

        if (outerTrigger.GetComponent<playerCheck>().bPlayerDetected || bLoadNextLevel)
        {
            animator.SetBool("Open", true);

            if (!bAudioOpen)
            {
                AudioManager.instance.Play("door-open1", 1.0f);
                bAudioOpen = true;
            }
            
        }
        else
        {
            animator.SetBool("Open", false);

            if (bAudioOpen)
            {
                AudioManager.instance.Play("door-close1", 1.0f);
                bAudioOpen = false;
            }
        }

        if (bLoadNextLevel && innerTrigger.GetComponent<playerCheck>().bPlayerDetected) { loadWinScene(); }
    }
}
