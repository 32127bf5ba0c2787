/*
 * Marks the tower as damaged for good on the first frame its enemyHP health falls below the value
 * read at Start.
 */
using UnityEngine;

public class acuTower1 : MonoBehaviour
{
    public bool bLaser = false;
    public bool bRockets = false;
    public bool bSpheres = false;
    public bool bDamaged = false;
    private float hp;

    void Start()
    {
        hp = GetComponent<enemyHP>().curHealth;
    }

    void Update()
    {
        if(hp > GetComponent<enemyHP>().curHealth)
        {
            bDamaged = true;
        }
    }
}
