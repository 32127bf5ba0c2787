/*
 * Computes the player's movement per second in Update and applies it in FixedUpdate with
 * MovePosition. Update reads input and runs the vertical state machine held in the string yState.
 * It then builds move from decaying push and recoil impulses, the vertical state, and horizontal
 * input, in that order because the Y and X steps read the push and recoil values. Horizontal speed
 * ramps up over 0.35 s, a jump's upward speed falls to zero over 0.3 s, and falling speed grows to
 * gravity over 0.5 s.
 */
using UnityEngine;

public class playercontroller : MonoBehaviour
{
    private float gravity = -20f;
    private Vector3 move = new Vector3(0f, 0f, 0f);
    private Rigidbody2D thisRigidbody;
    private float moveInput;
    private float moveTimerMax = 0.35f;
    private float moveTimer;
    private float moveTimerPercentage;
    private float fallTimerMax = 0.5f;
    private float fallTimer;
    private float fallTimerPercentage;
    private float jumpTimerMax = 0.3f;
    private float jumpTimer;
    private float jumpTimerPercentage = 1f;

    public GameObject triggerTop;
    public GameObject triggerBot;
    public GameObject triggerLeft;
    public GameObject triggerRight;

    private string yState = "falling";
    private bool bEdgeThreshold;
    private float edgeThresholdTimerMax = 0.1f;
    private float edgeThresholdTimer;
    private bool bJumpThreshold;
    private float jumpThresholdTimerMax = 0.15f;
    private float jumpThresholdTimer;

    private Vector3 recoil = new Vector3(0f, 0f, 0f);
    private Vector3 realRecoil = new Vector3(0f, 0f, 0f);
    private float recoilTimerMax = 0.1f;
    private float recoilTimerPercentage = 1f;
    private float recoilTimer;

    private Vector3 pushPos = new Vector3(0f, 0f, 0f);
    private Vector3 realPushPos = new Vector3(0f, 0f, 0f);
    private float pushTimerXMax = 0.5f;
    private float pushTimerXPercentage = 1f;
    /// <summary>
    /// Starting at the maximum makes the percentage 0, so no push acts before pushPlayer is first
    /// called.
    /// </summary>
    private float pushTimerX = 0.5f;
    private float pushTimerYMax = 0.5f;
    private float pushTimerYPercentage = 1f;
    private float pushTimerY = 0.5f;

    public gameManager myGameManager;

    public Animator animator;

    private AudioManager audioManager;
    private float stepSoundTimer;
    private float stepSoundTimerMax = 0.35f;

    private bool bDoubleJump = true;

    private bool fallAnim;
    private float fallAnimTimer;

    private float doubleJumpThreshholdTimer;

    /// <summary>
    /// Starts a push whose two axes fade linearly to zero over 0.5 s through setPushMove.
    /// </summary>
    public void pushPlayer(Vector3 pushInput)
    {
        pushPos = pushInput;
        if(pushPos.y > 0f)
        {
            yState = "falling";
        }
        pushTimerX = 0;
        pushTimerY = 0;
    }

    void setPushMove()
    {
        if (pushTimerX < pushTimerXMax)
        {
            pushTimerX += Time.deltaTime;
        }
        else
        {
            pushTimerX = pushTimerXMax;
        }
        // This percentage also weights the player's own movement in setPlayerY and setPlayerX.
        // Example: pushPos.x 10, 0.25 s in, gives 0.5, so realPushPos.x is 5 and own movement
        // counts half. At the start, the push fully replaces own movement.
        pushTimerXPercentage = 1f - (pushTimerX / pushTimerXMax);
        realPushPos.x = pushPos.x * pushTimerXPercentage;

        if(pushTimerY < pushTimerYMax)
        {
            pushTimerY += Time.deltaTime;
        } else
        {
            pushTimerY = pushTimerYMax;
        }
        pushTimerYPercentage = 1f - (pushTimerY / pushTimerYMax);
        realPushPos.y = pushPos.y * pushTimerYPercentage;
    }

    public void setRecoil(Vector3 recoilInput)
    {
        recoil = recoilInput;
        recoilTimer = 0;
    }

    void setRecoilMove()
    {
        if(recoilTimer < recoilTimerMax)
        {
            recoilTimer += Time.deltaTime;
        } else
        {
            recoilTimer = recoilTimerMax;
        }
        // Recoil fades to zero over 0.1 s and is half gone at 0.05 s. Unlike push, it adds on top
        // of own movement.
        recoilTimerPercentage = 1f - (recoilTimer / recoilTimerMax);        
        realRecoil = recoil * recoilTimerPercentage;
    }

    void setPlayerY()
    {
        if(yState == "jumping")
        {
            if(jumpTimer < jumpTimerMax)
            {
                jumpTimer += Time.deltaTime;
            } else
            {
                jumpTimer = jumpTimerMax;
            }
            // Example: jumpHeight 15 at 0.15 s gives 7.5 upward. At 0.3 s it reaches 0 and the
            // state turns to falling below.
            jumpTimerPercentage = 1f - (jumpTimer / jumpTimerMax);
            move.y = stats.instance.getStat("jumpHeight") * jumpTimerPercentage;
            fallTimer = 0;
        } else if(yState == "falling") {
            if(fallTimer < fallTimerMax)
            {
                fallTimer += Time.deltaTime;
            } else
            {
                fallTimer = fallTimerMax;
            }
            // Example: 0.25 s into a fall gives −20 × 0.5 = −10.
            fallTimerPercentage = (fallTimer / fallTimerMax);
            move.y = gravity * fallTimerPercentage;
            jumpTimer = 0;
            // The falling animation is allowed only after 0.1 s in the air, so brief drops keep
            // the ground pose.
            if (fallAnimTimer > 0.1f)
            {
                fallAnim = true;
            }
            fallAnimTimer += Time.deltaTime;
        } else
        {
            move.y = 0;
            fallTimer = 0;
            jumpTimer = 0;
            // Landing is the only place here where the double jump is restored.
            bDoubleJump = true;
            fallAnim = false;
            fallAnimTimer = 0;
        }
        move.y = (move.y * (1 - pushTimerYPercentage)) + realPushPos.y;
        if (yState != "landed")
        {
            move.y += realRecoil.y;
        }
        
        if(yState == "jumping" && jumpTimerPercentage <= 0)
        {
            yState = "falling";
        }
        if(yState == "jumping" && triggerTop.GetComponent<playerTrigger>().bCollided)
        {
            yState = "falling";
        }
        // Touching ground ends a fall but not a rising jump, so a jump is not cancelled while the
        // bottom trigger still overlaps the surface.
        if (yState != "jumping" && triggerBot.GetComponent<playerTrigger>().bCollided)
        {
            yState = "landed";
            edgeThresholdTimer = 0f;
            bEdgeThreshold = false;
        }
        // Walking off an edge opens bEdgeThreshold, which for 0.1 s still lets a jump start as if
        // landed.
        if (yState == "landed" && !triggerBot.GetComponent<playerTrigger>().bCollided)
        {
            yState = "falling";
            bEdgeThreshold = true;
        }
        
        if(bEdgeThreshold && edgeThresholdTimer >= edgeThresholdTimerMax)
        {
            bEdgeThreshold = false;
            edgeThresholdTimer = 0;
        }
        edgeThresholdTimer += Time.deltaTime;
        if ((move.y > 0 && triggerTop.GetComponent<playerTrigger>().bCollided)
            || (move.y < 0 && triggerBot.GetComponent<playerTrigger>().bCollided))
        {
            move.y = 0;
        }
    }

    void setPlayerX()
    {
        if (moveInput == 0)
        {
            moveTimer = 0;
        }
        else if(moveTimer < moveTimerMax)
        {
            moveTimer += Time.deltaTime;
        } else
        {
            moveTimer = moveTimerMax;
        }
        // Example: after 0.175 s of holding, speed is half of movementSpeed. Releasing resets the
        // ramp at once.
        moveTimerPercentage = moveTimer / moveTimerMax;
        move.x = moveInput * stats.instance.getStat("movementSpeed") * moveTimerPercentage;

        animator.SetBool("run",false);
        if (Mathf.Abs(move.x) > 0.01f && yState == "landed")
        {
            animator.SetBool("run", true);

            // A step sound plays on the first running frame and then every 0.35 s. The reset while
            // falling makes it play right on landing.
            if (stepSoundTimer >= stepSoundTimerMax)
            {
                stepSoundTimer = 0;
            }
            if(stepSoundTimer == 0)
            {
                audioManager.Play("step1",1f);
            }
            stepSoundTimer += Time.deltaTime;
        }
        if(yState == "falling")
        {
            stepSoundTimer = 0;
        }

        move.x = (move.x * (1 - pushTimerXPercentage)) + realPushPos.x;
        move.x += realRecoil.x;
        if ((move.x > 0 && triggerRight.GetComponent<playerTrigger>().bCollided)
            || (move.x < 0 && triggerLeft.GetComponent<playerTrigger>().bCollided))
        {
            move.x = 0;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        audioManager = AudioManager.instance;
        thisRigidbody = this.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (myGameManager.isPaused || myGameManager.isGameOver)
        {
            return;
        }
        if (!myGameManager.lockPlayerControls)
        {
            moveInput = Input.GetAxisRaw("Horizontal");
        } else
        {
            moveInput = 0;
        }
        if (Input.GetButtonDown("Jump") && !myGameManager.lockPlayerControls)
        {
            animator.SetBool("jump", false);
            // A press is remembered for 0.15 s, so pressing just before landing still jumps.
            bJumpThreshold = true;
            jumpThresholdTimer = 0;
        }
        // This runs before the double-jump checks, so the press that starts a ground or edge jump
        // is not also spent as a double jump.
        if ((yState == "landed" && bJumpThreshold) || (bEdgeThreshold && bJumpThreshold))
        {
            yState = "jumping";
            bJumpThreshold = false;
            doubleJumpThreshholdTimer = 0f;
        }
        // In JumpMode 0, letting go of Jump ends the rise early, giving shorter hops for shorter
        // presses.
        if (Input.GetButtonUp("Jump") && myGameManager.JumpMode == 0)
        {
            yState = "falling";
        }
        if (jumpThresholdTimer >= jumpThresholdTimerMax)
        {
            bJumpThreshold = false;
        }
        jumpThresholdTimer += Time.deltaTime;

        if(myGameManager.JumpMode == 0 && Input.GetButtonDown("Jump") && yState == "falling" && bDoubleJump)
        {
            bDoubleJump = false;
            // Clearing pushPos.y stops any vertical push from adding to the second jump.
            pushPos.y = 0;
            yState = "jumping";
        }

        if(myGameManager.JumpMode == 1 && Input.GetButtonDown("Jump"))
        {
            if(yState == "jumping" || yState == "falling")
            {
                // The 0.05 s gap after a jump starts keeps the same press from also using the
                // double jump. jumpTimer is reset because this mode can fire mid-rise, while in
                // mode 0 falling already zeroes it.
                if (bDoubleJump && doubleJumpThreshholdTimer > 0.05f)
                {
                    jumpTimer = 0f;
                    bDoubleJump = false;
                    pushPos.y = 0;
                    yState = "jumping";
                }
            }
        }
        doubleJumpThreshholdTimer += Time.deltaTime;

        setPushMove();
        setRecoilMove();
        setPlayerY();
        setPlayerX();

        animator.SetBool("jump", false);
        if(yState == "jumping")
        {
            animator.SetBool("jump", true);
            fallAnim = true;
        }
        animator.SetBool("falling", false);
        if (yState == "falling" && fallAnim)
        {
            animator.SetBool("falling", true);
        }
    }
    private void FixedUpdate()
    {
        if (myGameManager.isPaused || myGameManager.isGameOver)
        {
            return;
        }
        // playerPos holds the position from before this step's move.
        myGameManager.playerPos = this.gameObject.transform.position;
        thisRigidbody.MovePosition(this.transform.position + move * Time.fixedDeltaTime);
    }
}
