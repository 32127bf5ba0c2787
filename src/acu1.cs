/*
 * Runs a boss area. Start shuffles three tower prefabs and places them. While the player stands in
 * playerTrigger, Update copies each live tower's bDamaged onto the matching laser, rocket or
 * sphere attack flag. Once all towers are gone it stops polling, slows every attack and spawns the
 * battleship about five seconds later. When that ship instance is destroyed, the gates open and
 * the attacks stop. Each attack's timer advances only while its flag is set.
 */
using UnityEngine;

public class acu1 : MonoBehaviour
{
    public gameManager myGameManager;

    public GameObject[] towers = new GameObject[3];

    public GameObject playerTrigger;
    public GameObject gate1;
    public GameObject gate2;
    public GameObject laserTarget1;
    public GameObject laser1;
    public GameObject laserTarget2;
    public GameObject laser2;
    public GameObject sphere;
    public GameObject rocketM;
    public GameObject rocketL;
    public GameObject battleship;

    public bool bLaser = false;
    public bool bRockets = false;
    public bool bSpheres = false;

    private float laser1Timer = 0;
    private float laser2Timer = 0;

    private float laser1Duration = 3.5f;
    private float laser2Duration = 3.5f;
    private float laser1Timeout = 4;
    private float laser2Timeout = 4;

    private float laser1StartPos;
    private float laser1EndPos;
    private float laser2StartPos;
    private float laser2EndPos;

    private float rocketTimer = 0;
    private float rocketInterval = 0;

    private bool bTowersDown = false;
    private int countTowers;
    private float sphereTimer = 15;
    private float sphereSpawnTime = 15;

    private bool firstActivation = true;
    private bool battleshipAction = false;
    private bool battleshipSpawned = false;
    private float battleshipActionTimer = 0;

    void Start()
    {
        // Fisher-Yates shuffle: slot i swaps with a random slot from i to 2 (Random.Range's int
        // upper bound is exclusive), so every order of the three prefabs is equally likely.
        for (int i = 0; i < 3; i++) 
        {
            GameObject T = towers[i];
            int randomIndex = Random.Range(i, 3);
            towers[i] = towers[randomIndex];
            towers[randomIndex] = T;
        }

        for(int i = 0; i < 3; i++) 
        {
            // Towers sit 40 units apart from this object's x, 4 units higher, at z 0; the array
            // then holds the instances, which Update tests for destruction.
            towers[i] = Instantiate(towers[i], new Vector3(gameObject.transform.position.x + 40 * i, gameObject.transform.position.y + 4, 0), gameObject.transform.rotation);
        }

        // shootingTime is set one second shorter than the sweep duration, 2.5 s here.
        laser1.GetComponent<laser>().shootingTime = laser1Duration - 1;
        laser2.GetComponent<laser>().shootingTime = laser2Duration - 1;

        rocketInterval = Random.Range(0.5f, 4f);
        // Starting the timer at the interval fires the first rocket one frame after rockets
        // activate, once deltaTime pushes it past the interval.
        rocketTimer = rocketInterval;
    }

    void Update()
    {
        if(!playerTrigger.GetComponent<colliderCheck>().bPlayer)
            return;

        // battleship holds the prefab until the spawn below replaces it with the instance, so this
        // Unity null check fires only after the spawned ship is destroyed; it then repeats every
        // frame, keeping all attacks off.
        if(battleshipSpawned && battleship == null)
        {
            gate1.GetComponent<gate>().openGate();
            gate2.GetComponent<gate>().openGate();

            bLaser = false;
            bRockets = false;
            bSpheres = false;
            battleshipAction = false;

            return;
        }

        if(firstActivation)
        {
            myGameManager.tooltips.Add("Boss Area Control Uplink");
            firstActivation = false;
        }

        // Unity reports a destroyed tower as false here; each live tower sets only the flag
        // matching its first true type flag, copying its bDamaged.
        if(!bTowersDown)
        {
            countTowers = 0;
            for (int i = 0; i < 3; i++)
            {
                if(towers[i])
                {
                    if(towers[i].GetComponent<acuTower1>().bLaser)
                    {
                        bLaser = towers[i].GetComponent<acuTower1>().bDamaged;
                    }
                    else if(towers[i].GetComponent<acuTower1>().bRockets)
                    {
                        bRockets = towers[i].GetComponent<acuTower1>().bDamaged;
                    }
                    else if(towers[i].GetComponent<acuTower1>().bSpheres)
                    {
                        bSpheres = towers[i].GetComponent<acuTower1>().bDamaged;
                    }

                    countTowers++;
                }
            }

            // With every tower destroyed, polling stops for good, so the attack flags keep their
            // last values while every attack is slowed.
            if(countTowers == 0)
            {
                bTowersDown = true;
                sphereSpawnTime = 30f;
                rocketInterval = Random.Range(5f, 10f);
                laser1Timeout = Random.Range(7.5f, 20f);
                laser2Timeout = Random.Range(7.5f, 20f);

                myGameManager.tooltips.Add("Requesting Support");
                battleshipAction = true;

            }

            
        }

        // With the defaults (3.5 s sweeps, 4 s timeouts), laser 1 sweeps from 0 to 3.5 s of its
        // cycle and laser 2 from 4 to 7.5 s. Both timers wrap after 7.5 s, so the two beams
        // alternate.
        if(bLaser)
        {
            
            if(laser1Timer < laser1Duration)
            {
                // A new sweep is picked only when the laser is not already shooting. Start and end
                // lie 3 to 8 units on opposite sides of the player's x, in random order, so the
                // beam crosses the player.
                if(!laser1.GetComponent<laser>().bStartShooting)
                {
                    laser1.GetComponent<laser>().bStartShooting = true;

                    if(Random.Range(0, 2) > 0)
                    {
                        laser1StartPos = myGameManager.playerPos.x - Random.Range(3f, 8f);
                        laser1EndPos = myGameManager.playerPos.x + Random.Range(3f, 8f);
                    }
                    else
                    {
                        laser1StartPos = myGameManager.playerPos.x + Random.Range(3f, 8f);
                        laser1EndPos = myGameManager.playerPos.x - Random.Range(3f, 8f);
                    }
                }
                
                // Only x moves, linearly from start to end as laser1Timer goes from 0 to the
                // duration.
                laserTarget1.transform.position = new Vector3(Mathf.Lerp(laser1StartPos, laser1EndPos, laser1Timer/laser1Duration), laserTarget1.transform.position.y, laserTarget1.transform.position.z);

            }

            // Laser 2 waits out its timeout first, and its sweep fraction is measured from the end
            // of that wait.
            if(laser2Timer > laser2Timeout && laser2Timer < laser2Timeout + laser2Duration)
            {
                if(!laser2.GetComponent<laser>().bStartShooting)
                {
                    laser2.GetComponent<laser>().bStartShooting = true;

                    if(Random.Range(0, 2) > 0)
                    {
                        laser2StartPos = myGameManager.playerPos.x - Random.Range(5f, 10f);
                        laser2EndPos = myGameManager.playerPos.x + Random.Range(5f, 10f);
                    }
                    else
                    {
                        laser2StartPos = myGameManager.playerPos.x + Random.Range(5f, 10f);
                        laser2EndPos = myGameManager.playerPos.x - Random.Range(5f, 10f);
                    }
                }
                
                laserTarget2.transform.position = new Vector3(Mathf.Lerp(laser2StartPos, laser2EndPos, (laser2Timer - laser2Timeout)/laser2Duration), laserTarget2.transform.position.y, laserTarget2.transform.position.z);
            }

            // The cycle length is duration plus timeout, which becomes 11 to 23.5 s once the
            // towers are down.
            if (laser1Timer > laser1Duration + laser1Timeout)
            {
                laser1Timer = 0;
            }

            if (laser2Timer > laser2Duration + laser2Timeout)
            {
                laser2Timer = 0;
            }

            laser1Timer += Time.deltaTime;
            laser2Timer += Time.deltaTime;
        } 
        
        if(bRockets)
        {
            if(rocketTimer > rocketInterval)
            {
                rocketTimer = 0;
                // The longer interval stays while the battleship is on its way.
                rocketInterval = bTowersDown ? Random.Range(5f, 10f) : Random.Range(0.25f, 2f);

                GameObject nextRocket = rocketM;
                if(Random.Range(0,2) > 0)
                    nextRocket = rocketL;
           
                // Rockets appear 30 units above the player, from 15 left to 25 right of them. They
                // aim at a point 5 units left of the spawn at the player's height and start
                // pointing straight down.
                GameObject myRocket = Instantiate(nextRocket, new Vector3(myGameManager.playerPos.x + Random.Range(-15f, 25f), myGameManager.playerPos.y + 30, myGameManager.playerPos.z), Quaternion.Euler(0, 0, 0));
                myRocket.GetComponent<rocket>().target = new Vector3(myRocket.transform.position.x - 5, myGameManager.playerPos.y, myGameManager.playerPos.z);
                myRocket.GetComponent<rocket>().launchAngle = -90;
                myRocket.GetComponent<rocket>().damage = 10;
                myRocket.GetComponent<rocket>().speed = Random.Range(12.5f, 17.5f);
                myRocket.GetComponent<rocket>().rotationTimer = 0.5f;
                myRocket.GetComponent<rocket>().launchDuration = 0.5f;
            }

            rocketTimer += Time.deltaTime;
        }

        if(bSpheres)
        {
            // As with rockets, the timer starts at the spawn time, so the first sphere drops a
            // frame after spheres activate. Later ones follow every 15 s, or every 30 s after the
            // towers fall.
            if(sphereTimer > sphereSpawnTime)
            {
                sphereTimer = 0;

                if(Random.Range(0,2) > 0)
                    Instantiate(sphere, new Vector3(myGameManager.playerPos.x + Random.Range(5f, 15f), myGameManager.playerPos.y + 30, myGameManager.playerPos.z), Quaternion.Euler(0, 0, 0));
                else
                    Instantiate(sphere, new Vector3(myGameManager.playerPos.x - Random.Range(5f, 15f), myGameManager.playerPos.y + 30, myGameManager.playerPos.z), Quaternion.Euler(0, 0, 0));
            }
            sphereTimer += Time.deltaTime;
        }

        if(battleshipAction)
        {
            // battleshipActionTimer advances only after the towers fall, so the ship appears just
            // over 5 s later, 30 units above the player; the check at the top of Update then
            // watches this instance.
            if(battleshipActionTimer > 5 && !battleshipSpawned)
            {
                battleship = Instantiate(battleship, new Vector3(myGameManager.playerPos.x, myGameManager.playerPos.y + 30, myGameManager.playerPos.z), Quaternion.Euler(0, 0, 0));
                battleship.GetComponent<battleship1>().active = true;

                myGameManager.tooltips.Add("Boss Battleship");
                battleshipSpawned = true;
            }
            battleshipActionTimer += Time.deltaTime;
        }
    }
}
