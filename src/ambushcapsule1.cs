/*
 * Each entry of the player into this trigger has a 50 % chance to arm an ambush. Five seconds
 * after arming, a capsule spawns 25 units above with enemyCollision set, and this object destroys
 * itself.
 */
using UnityEngine;

public class ambushcapsule1 : MonoBehaviour
{
    public GameObject capsule;
    private bool bSpawn = false;
    private bool bSpawned = false;
    private float timer = 0;
    private float timeMax = 5;
    private bool bPlayer = false;
    
    private void OnTriggerEnter2D(Collider2D collider)
    {
        // bPlayer stops repeated enter events from rerolling while the player stays inside.
        if(collider.tag == "Player" && !bPlayer)
        {
            bPlayer = true;
            if(!bSpawn && Random.Range(0, 100) < 50)
            {
                bSpawn = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            bPlayer = false;
        }
    }

    void Update()
    {
        
        // The countdown keeps running after the player leaves.
        if(bSpawn && timer < timeMax)
        {
            timer += Time.deltaTime;
        }

        if(timer >= timeMax && !bSpawned)
        {
            GameObject capsuleSpawn = Instantiate(capsule, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 25, gameObject.transform.position.z), gameObject.transform.rotation);
            capsuleSpawn.GetComponent<capsule1>().enemyCollision = true;
            bSpawned = true;

            Destroy(gameObject);
        }
    }
}
