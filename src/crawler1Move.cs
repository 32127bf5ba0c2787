/*
 * Moves a crawling enemy along surfaces at 4 units per second. It reverses at obstacles, wraps
 * around edges, and damages and pushes the player it bumps into. moveCrawler keeps a heading
 * string (left, right, top or bottom) and updates it from the front and ground checks. It then
 * turns the heading into a velocity that FixedUpdate applies through the rigidbody. Hits are
 * limited to one per contact, with at least 0.5 seconds of physics time between them.
 */
using UnityEngine;

public class crawler1Move : MonoBehaviour
{
    public GameObject enemy;
    public GameObject groundCheck;
    public GameObject frontCheck;

    public gameManager myGameManager;

    Rigidbody2D thisRigidbody;

    private float health;
    private float damage = 10.0f;
    private float speed = 4f;

    /// <summary>
    /// Sign of movement along the current axis. directionFront is the facing, mirrored on screen
    /// through localScale x.
    /// </summary>
    private float direction;
    private float directionFront = 1.0f;
    private string directionName = "left";

    private float rotation;

    Vector3 move;
    Vector3 pushForce = new Vector3(20.0f, 10.0f, 0.0f);

    private bool bRotated;
    private bool bPushPlayer;

    /// <summary>
    /// Counts only physics steps that actually run, so it pauses with the crawler.
    /// </summary>
    private float pushTimer;
    // Start is called before the first frame update
    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
    }
    
    void FixedUpdate()
    {
        if (myGameManager.playerDistance(gameObject.transform.position) > 100.0f || myGameManager.isPaused) { return; }
        if(enemy.GetComponent<enemyHP>().curHealth <= 0) { return; }
        moveCrawler();
        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
        pushTimer += Time.fixedDeltaTime;
    }

    void moveCrawler()
    {
        // Reversing swaps left with right and top with bottom, and flips the sprite.
        if (frontCheck.GetComponent<frontCheck>().bTurn) {
            directionFront *= -1.0f;
            gameObject.transform.localScale = new Vector3(directionFront, 1.0f, 1.0f);
            switch (directionName) {
                case "left":
                    directionName = "right";
                    break;
                case "right":
                    directionName = "left";
                    break;
                case "top":
                    directionName = "bottom";
                    break;
                case "bottom":
                    directionName = "top";
                    break;
                default:
                    break;
            }
        }

        // At a ground-check turn, the body rotates 90 degrees toward its facing. bRotated allows
        // one rotation per contact until the check clears below. Example from the start state,
        // facing 1 and heading left: rotation becomes 90 and the heading becomes bottom, so the
        // velocity is 0 in x and -4 in y.
        if (groundCheck.GetComponent<groundCheck>().bTurn && !bRotated) {
            rotation += directionFront * 90.0f;
            transform.localRotation = Quaternion.Euler(0, 0, rotation);
            bRotated = true;
            if (directionFront > 0) {
                switch (directionName) {
                    case "left":
                        directionName = "bottom";
                        break;
                    case "right":
                        directionName = "top";
                        break;
                    case "top":
                        directionName = "left";
                        break;
                    case "bottom":
                        directionName = "right";
                        break;
                    default:
                        break;
                }
            } else {
                switch (directionName) {
                    case "left":
                        directionName = "top";
                        break;
                    case "right":
                        directionName = "bottom";
                        break;
                    case "top":
                        directionName = "right";
                        break;
                    case "bottom":
                        directionName = "left";
                        break;
                    default:
                        break;
                }
            }
        }
        if (!groundCheck.GetComponent<groundCheck>().bTurn && bRotated) {
            bRotated = false;
        }

        // Left and bottom move in the negative direction; right and top move in the positive
        // direction.
        switch (directionName) {
            case "left":
                direction = -1.0f;
                break;
            case "right":
                direction = 1.0f;
                break;
            case "top":
                direction = 1.0f;
                break;
            case "bottom":
                direction = -1.0f;
                break;
        }

        // Horizontal headings move only along x and vertical headings only along y, at the full
        // speed of 4.
        if (directionName == "left" || directionName == "right") {
            move.x = direction * speed;
            move.y = 0.0f;
        } else {
            move.x = 0.0f;
            move.y = direction * speed;
        }

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Deals 10 damage when the player is in the front check, at most once per contact and no
        // sooner than 0.5 seconds after the last hit.
        if (frontCheck.GetComponent<frontCheck>().bPlayer && !bPushPlayer && pushTimer > 0.5f && collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<playerHP>().setHP(-1.0f * damage, false);
            // Knockback of 20 in x and 10 up follows the direction of motion and is applied only
            // on horizontal headings. On vertical headings the player takes damage without a push.
            if (directionName == "left" || directionName == "right") {
                if (direction == -1.0f) {
                    collision.gameObject.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x * -1.0f, pushForce.y, pushForce.z));
                } else {
                    collision.gameObject.GetComponent<playercontroller>().pushPlayer(pushForce);
                }
            }
            bPushPlayer = true;
            pushTimer = 0.0f;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            bPushPlayer = false;
        }
    }
}
