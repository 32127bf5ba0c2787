/*
 * Fades this tilemap out while the player is inside its trigger and back in when the player
 * leaves, each fade taking 0.25 s.
 */
using UnityEngine;

public class frontGround : MonoBehaviour
{
    /// <summary>
    /// -1 means idle, 0 means fading to transparent, 1 means fading to opaque.
    /// </summary>
    float alpha = -1;
    float timerLimit = 0.25f;
    float timer = 0.0f;
    Color color = Color.white;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            alpha = 0;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            alpha = 1;
        }
    }

    void Update()
    {
        if (alpha >= 0)
        {
            if (alpha == 1)
            {
                color.a = Mathf.Lerp(0.0f, 1.0f, timer / timerLimit);
            }
            else
            {
                color.a = Mathf.Lerp(1.0f, 0.0f, timer / timerLimit);
            }

            timer += Time.deltaTime;

            if (timer > timerLimit)
            {
                timer = 0;
                alpha = -1;
                // Snaps the final alpha to exactly 0 or 1 after the last partial step.
                color.a = Mathf.Round(color.a);
            }

            gameObject.GetComponent<UnityEngine.Tilemaps.Tilemap>().color = color;
        }
    }
}
