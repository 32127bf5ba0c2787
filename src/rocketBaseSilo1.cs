/*
 * Launches rockets at the player, either singly or, when silo is set, in volleys of
 * siloRocketsAmount. It stays idle beyond 100 units or while paused. It fires only within 50 units
 * and only once rocketTimer passes the 2–3 s interval chosen in Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class rocketBaseSilo1 : MonoBehaviour
{
    public gameManager myGameManager;

    public bool silo;
    public int siloRocketsAmount;
    public GameObject rocketSpawn;
    public GameObject rocket;

    private float rocketTimer;
    private float rocketInterval;

    /// <summary>
    /// Offsets picked by rocket index % 4: spawn x spreads the launch points, and target x spreads
    /// the impacts around the player.
    /// </summary>
    private float[] rocketSiloSpawnPosX = { 0f, 0.467f, 0.233f, 0.7f };
    private float[] rocketSiloTargetPosX = { 0.5f, -1.5f, 1.5f, -0.5f };
    private float rocketSiloTimer;
    private int rocketSiloCounter;
    private float rocketSiloInterval = 0.15f;

    private Vector3 target;

    void Start()
    {
        rocketInterval = UnityEngine.Random.Range(2f, 3f);
    }

    void Update()
    {
        if (myGameManager.playerDistance(transform.position) > 100f || myGameManager.isPaused)
        {
            return;
        }
        if (myGameManager.playerDistance(transform.position) < 50f && rocketTimer > rocketInterval)
        {
            target = myGameManager.playerPos;
            if (silo)
            {
                // Rocket k launches once the volley timer passes 0.15 * k, at most one per frame.
                // Example with 4 rockets: launches after 0, 0.15, 0.30 and 0.45 s, and the volley
                // ends once the timer passes 0.6 s.
                if(rocketSiloTimer > (rocketSiloInterval * rocketSiloCounter))
                {
                    GameObject shotProjectile = Instantiate(rocket, new Vector3(rocketSpawn.transform.position.x + rocketSiloSpawnPosX[rocketSiloCounter % 4], rocketSpawn.transform.position.y, rocketSpawn.transform.position.z), Quaternion.Euler(0f, 0f, 0f));
                    shotProjectile.GetComponent<rocket>().target = new Vector3(target.x + rocketSiloTargetPosX[rocketSiloCounter % 4], target.y, target.z);
                    shotProjectile.GetComponent<rocket>().damage = 5f;
                    shotProjectile.GetComponent<rocket>().speed = UnityEngine.Random.Range(9f, 11f);
                    shotProjectile.GetComponent<rocket>().rotationTimer = 0.75f;
                    shotProjectile.GetComponent<rocket>().launchDuration = UnityEngine.Random.Range(0.9f, 1.1f);

                    rocketSiloCounter++;
                }

                rocketSiloTimer += Time.deltaTime;

                // Ending the volley restarts the wait. With siloRocketsAmount 0, the volley ends
                // with no launch.
                if (rocketSiloTimer > rocketSiloInterval * siloRocketsAmount)
                {
                    rocketSiloCounter = 0;
                    rocketSiloTimer = 0f;
                    rocketTimer = 0f;
                }
            }
            else
            {
                rocketTimer = 0f;
                GameObject shotProjectile = Instantiate(rocket, rocketSpawn.transform.position, Quaternion.Euler(0f, 0f, 0f));
                shotProjectile.GetComponent<rocket>().target = target;
                shotProjectile.GetComponent<rocket>().damage = 10f;
                shotProjectile.GetComponent<rocket>().speed = 10f;
                shotProjectile.GetComponent<rocket>().rotationTimer = 0.75f;
                shotProjectile.GetComponent<rocket>().launchDuration = 1f;
            }
        }
        // Keeps counting while the player is 50–100 units away, so a rocket can fire as soon as
        // the player comes within 50.
        rocketTimer += Time.deltaTime;
    }
}
