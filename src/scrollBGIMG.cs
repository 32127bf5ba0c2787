/*
 * Scrolls a RawImage's UV rect sideways on each unpaused frame, so the background moves at a speed
 * set by the player's horizontal distance from this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class scrollBGIMG : MonoBehaviour
{
    [SerializeField] private float x;

    [SerializeField] private bool floating;
    float moveX;
    RawImage thisImage;
    public GameObject player;
    public gameManager myGameManager;

    void Start()
    {
        thisImage = GetComponent<RawImage>();
    }

    void Update()
    {
        if(myGameManager.isPaused){
            return;
        }
        // For example, an offset of 4 with x = 0.01 gives 0.04 UV units per second, or 0.05 when
        // floating adds its constant drift.
        moveX = (player.transform.position.x - gameObject.transform.position.x) * x;

        if(floating){
            moveX += x;
        }
        
        thisImage.uvRect = new Rect(
            thisImage.uvRect.position + new Vector2(moveX,0) * Time.deltaTime,
            thisImage.uvRect.size
        );
    }
}
