/*
 * Holds a rocket's health, copied from health at Start; damageEnemy subtracts and returns what
 * remains.
 */
using UnityEngine;

public class rocketHP : MonoBehaviour
{
    public float health = 1;
    public float curHealth;

    public float damageEnemy(float damage)
    {
        curHealth -= damage;
        return curHealth;
    }

    void Start()
    {
        curHealth = health;
    }

}
