/*
 * Patrols left and right, and hurts and knocks back the player on contact. Movement is worked out
 * in Update from colliderCheck flags on a body trigger and a ground trigger, then applied in
 * FixedUpdate through MovePosition. All movement stops when the player is over 100 units away, the
 * game is paused, or health is zero.
 */
using UnityEngine;

public class transporter : MonoBehaviour
{
    public GameObject bodyCollider;
    public GameObject groundCollider;
    public gameManager myGameManager;

    public float speed = 6f;

    private float direction = 1f;
    private float damage = 10f;
    private Rigidbody2D thisRigidbody;
    private Vector3 move;

    private Vector3 pushForce = new Vector3(15f, 10f, 0f);
    private bool bPushPlayer = false;
    private bool switched = false;
    private float timer;


    //calculates movement
    private void moveX()
    {
        // Turns around when the ground sensor finds no ground ahead, or the body touches another
        // enemy or a wall of ground.
        if (groundCollider.GetComponent<colliderCheck>().bGround == false || bodyCollider.GetComponent<colliderCheck>().bEnemy == true || bodyCollider.GetComponent<colliderCheck>().bGround == true)
        {
            // switched blocks further flips until Update sees timer pass 0.5 s. This stops the
            // transporter from flipping every frame while a sensor is still triggered.
            if (!switched)
            {
                direction *= -1f;
                // Setting scale x to ±1 mirrors the sprite and its child sensors to face the new
                // direction.
                gameObject.transform.localScale = new Vector3(direction, 1f, 1f);
                switched = true;
                timer = 0f;
            }
        }
        // FixedUpdate multiplies this by fixedDeltaTime, so speed is in units per second: 6 by
        // default.
        move.x = direction * speed;
    }

    //handles collision
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Damage needs both the physical collision and the body trigger's player flag. bPushPlayer
        // limits it to one hit per contact, until OnCollisionExit2D clears it.
        if (bodyCollider.GetComponent<colliderCheck>().bPlayer == true && !bPushPlayer && collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<playerHP>().setHP(-1f*damage, false);
            // The push's x is flipped to match the direction of travel, so the player is knocked
            // the way the transporter moves.
            if (direction == -1f) collision.gameObject.GetComponent<playercontroller>().pushPlayer(new Vector3(pushForce.x * -1f, pushForce.y, pushForce.z));
            else collision.gameObject.GetComponent<playercontroller>().pushPlayer(pushForce);
            bPushPlayer = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player") bPushPlayer = false;
    }


    // Start is called before the first frame update
    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //check for other distand to player or if game is paused
        if (myGameManager.playerDistance(this.transform.position) > 100f || myGameManager.isPaused)
        {
            return;
        }

        if (GetComponent<enemyHP>().curHealth <= 0f) return;
        moveX();
        if (timer > .5f) switched = false;
        timer += Time.deltaTime;
    }

    //for physics calculations
    private void FixedUpdate()
    {
        //check for other distand to player or if game is paused
        if (myGameManager.playerDistance(this.transform.position) > 100f || myGameManager.isPaused)
        {
            return;
        }

        if (GetComponent<enemyHP>().curHealth <= 0f) return;
        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
