/*
 * Health pickup that bobs its first child sprite. When the player touches it while below maximum
 * HP, it passes 40 to the player's setHP, plays a sound and destroys itself. At full HP it stays
 * in place.
 */
using UnityEngine;

public class firstAid : MonoBehaviour
{
    private AudioManager audioManager;
    private float heal = 40;
    private Transform img;

    private float timerMax = 0.6f;
    private float moveMax = 0.15f;
    private Vector3 move = new Vector3(0, 0, 0);
    private float timer;
    private float timerDir;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (collider.gameObject.GetComponent<playerHP>().getHP() < collider.gameObject.GetComponent<playerHP>().getMaxHP())
            {
                collider.gameObject.GetComponent<playerHP>().setHP(heal, false);
                Destroy(this.gameObject);
                audioManager.Play("heal1", 1);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        audioManager = AudioManager.instance;
        img = transform.GetChild(0);
        timer = UnityEngine.Random.Range(0f, timerMax);
        timerDir = 1f;
    }

    void FixedUpdate()
    {
        // Swings the sprite between +0.075 and -0.075 around its parent as timer runs from 0 to
        // 0.6 and back. The random start phase keeps several pickups out of step.
        move.y = globalFunctions.EaseInOutQuad((moveMax / 2), ((moveMax / 2) * -1f), timer / timerMax);
        if (timer > timerMax)
        {
            timerDir = -1f;
        }
        else if (timer < 0)
        {
            timerDir = 1f;
        }
        img.transform.localPosition = move;
        timer += (Time.fixedDeltaTime * timerDir);
    }
}
