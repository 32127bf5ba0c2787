/*
 * Holds the weapon definitions (prefabs, projectile, base firing values, ammo and costs) in one
 * singleton kept across scene loads. LoadoutData saves their names by index and leaves
 * unselectable ones null.
 */
using System.Collections.Generic;
using UnityEngine;

public class weaponManager : MonoBehaviour
{
    public static weaponManager instance;

    public Weapons[] weapons;

    private void Awake()
    {
        // The first instance wins; any duplicate destroys its own object.
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }
}

[System.Serializable]
public class Weapons
{
    public string name;
    public string info;
    public string type;
    public bool selectable;
    public GameObject weapon;
    public GameObject bullet;
    public string damageType;
    public float fireRate;
    public float projectileSpeed;
    public float shotAmount;
    public float recoil;
    public float accuracy;
    public float damage;
    public int maxAmmo;
    public float reloadSpeed;
    public int reloadScoreMalus;
    public List<string> costs = new List<string>();
}
