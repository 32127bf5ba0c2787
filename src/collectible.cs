/*
 * Pickup that falls toward the ground below it and bobs its first child sprite. On first contact
 * with the player it credits its material type to the materials manager, plays a sound and
 * destroys itself. Start caches the audio and materials singletons and, only when a child exists,
 * picks a random bob phase. FixedUpdate then does the moving and bobbing each physics step.
 */
using UnityEngine;

public class collectible : MonoBehaviour
{
    public string type;
    private MatsManager matsManager;
    private AudioManager audioManager;
    private Transform img;

    private Vector3 move = new Vector3(0, 0, 0);
    private Vector3 directionDown = new Vector3(0, -1f, 0);
    private float timerMax = 0.6f;
    private float imgMoveMax = 0.15f;
    private Vector3 imgMove = new Vector3(0, 0, 0);
    private float gravity = -10;

    private float timer;
    private float timerDir;
    private bool destroyed = false;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (!destroyed)
            {
                if (type != null)
                {
                    matsManager.addCurrentMat(type);
                }
                Destroy(this.gameObject);
                audioManager.Play("heal1", 1);
                // Destroy takes effect at the end of the frame, so this flag stops a second
                // trigger in the same frame from crediting the material twice.
                destroyed = true;
            }
        }
    }

    void Start()
    {
        audioManager = AudioManager.instance;
        matsManager = MatsManager.instance;
        if (transform.childCount > 0)
        {
            img = transform.GetChild(0);
            timer = UnityEngine.Random.Range(0f, timerMax);
            timerDir = 1f;
        }
    }

    void FixedUpdate()
    {
        if (Physics2D.Raycast(transform.position, directionDown, 100f, LayerMask.GetMask("Ground")))
        {
            if (Physics2D.Raycast(transform.position, directionDown, 100f, LayerMask.GetMask("Ground")).distance > 1f)
            {
                // Falls at a constant 10 units per second (gravity times the step) while more than
                // 1 unit above ground, without accelerating. With no ground within 100 units, move
                // keeps its last value.
                move.y = gravity * Time.fixedDeltaTime;
            }
            else
            {
                move.y = 0;
            }
        }

        transform.position += move;

        if (img)
        {
            imgMove.y = globalFunctions.EaseInOutQuad((imgMoveMax / 2), ((imgMoveMax / 2) * -1f), timer / timerMax);
            if (timer > timerMax)
            {
                timerDir = -1f;
            }
            else if (timer < 0)
            {
                timerDir = 1f;
            }
            img.transform.localPosition = imgMove;
            timer += (Time.fixedDeltaTime * timerDir);
        }
    }
}
