/*
 * Keeps the player's current stat values in one persistent singleton, addressed by string name.
 * setStartStats resets every stat to its base value and then adds the stat entries of the selected
 * class, gloves, boots and equipment through setStat, so several items naming the same stat add
 * up. setStat adds a delta and returns the new total, pushing maxHP, ammo and reloadSpeed changes
 * to the Player's components when a Player exists. getStat reads a value, and unknown names return
 * 0 and change nothing.
 */
using UnityEngine;

public class stats : MonoBehaviour
{
    public static stats instance;

    public gameManager myGameManager;

    //Entity stats
    private float maxHP = 50;
    /// <summary>
    /// Fields without an initializer start at 0 until setStartStats sets them.
    /// </summary>
    private float bulletDmg;
    private float bulletDmgBoost = 1;
    private float pyroDmg;
    private float pyroDmgBoost = 1;
    private float laserDmg;
    private float laserDmgBoost = 1;
    private float fireRate = 1;
    private float shotAmount = 1;
    private float ammo = 1;
    private float reloadSpeed = 1;
    private float movementSpeed = 12;
    private float jumpHeight = 20;
    private float luck;
    private float accuracy = 1;
    private float critDmg = 2;
    private float projectileSpeed = 1;
    private float healthRegen;
    private float itemCooldown = 1;
    private float recoil = 1;
    private float armor = 1;
    private float scoreGain = 1;
    private float crit;
    private float gloating;
    private float shieldBreak;

    public void setStartStats()
    {
        // Base values must be restored first, since setStat only adds; without the reset, a second
        // run would stack on the first.
        maxHP = 50;
        bulletDmg = 0;
        bulletDmgBoost = 1;
        pyroDmg = 0;
        pyroDmgBoost = 1;
        laserDmg = 0;
        laserDmgBoost = 1;
        fireRate = 1;
        shotAmount = 1;
        ammo = 1;
        reloadSpeed = 1;
        movementSpeed = 12;
        jumpHeight = 22;
        luck = 0;
        accuracy = 1;
        projectileSpeed = 1;
        recoil = 1;
        armor = 1;
        scoreGain = 1;
        healthRegen = 0;
        crit = 0;
        critDmg = 2;
        itemCooldown = 1f;
        gloating = 0;
        shieldBreak = 0;

        // The indices come from the game manager's selections and must be within each
        // startStatsManager array. Each entry's stat string must match a case in setStat, or the
        // entry is ignored.
        for (int i = 0;i < startStatsManager.instance.startClass[myGameManager.selectedClass].thisStartStatsStats.Length;i++)
        {
            setStat(
            startStatsManager.instance.startClass[myGameManager.selectedClass].thisStartStatsStats[i].stat,
            startStatsManager.instance.startClass[myGameManager.selectedClass].thisStartStatsStats[i].value
            );
        }
        for (int i = 0; i < startStatsManager.instance.gloves[myGameManager.selectedGloves].thisStartStatsStats.Length; i++)
        {
            setStat(
            startStatsManager.instance.gloves[myGameManager.selectedGloves].thisStartStatsStats[i].stat,
            startStatsManager.instance.gloves[myGameManager.selectedGloves].thisStartStatsStats[i].value
            );
        }
        for (int i = 0; i < startStatsManager.instance.boots[myGameManager.selectedBoots].thisStartStatsStats.Length; i++)
        {
            setStat(
            startStatsManager.instance.boots[myGameManager.selectedBoots].thisStartStatsStats[i].stat,
            startStatsManager.instance.boots[myGameManager.selectedBoots].thisStartStatsStats[i].value
            );
        }
        // Order matters only for the clamped stats maxHP and jumpHeight, where a clamp hit early
        // can change the final value.
        for (int i = 0; i < startStatsManager.instance.equipment[myGameManager.selectedEquipment].thisStartStatsStats.Length; i++)
        {
            setStat(
            startStatsManager.instance.equipment[myGameManager.selectedEquipment].thisStartStatsStats[i].stat,
            startStatsManager.instance.equipment[myGameManager.selectedEquipment].thisStartStatsStats[i].value
            );
        }
    }

    /// <summary>
    /// Values are deltas, not absolutes: setStat("fireRate", 0.2) on a value of 1 gives and returns
    /// 1.2.
    /// </summary>
    public float setStat(string stat, float value)
    {
        switch (stat)
        {
            case "maxHP":
                //Don't let max HP go below 1 for reasons...
                if (maxHP + value < 1)
                { 
                    // The delta is reduced so maxHP lands at exactly 1: with maxHP 50 and value
                    // -60, value becomes -49 and maxHP becomes 1.
                    value = -1 * (maxHP - 1);
                }
                maxHP += value;
                // The Player's max HP is refreshed first, and then setHP is called with the same,
                // possibly reduced, delta.
                if (GameObject.FindWithTag("Player"))
                {
                    GameObject.FindWithTag("Player").GetComponent<playerHP>().setMaxHP();
                    GameObject.FindWithTag("Player").GetComponent<playerHP>().setHP(value, false);
                }
                // Returns the new maximum, not the delta.
                return maxHP;

            case "bulletDmg":
                bulletDmg += value;
                return bulletDmg;
            case "bulletDmgBoost":
                bulletDmgBoost += value;
                // Each remaining case without a clamp adds the delta with no bound and returns the
                // new total.
                return bulletDmgBoost;

            case "pyroDmg":
                pyroDmg += value;
                return pyroDmg;
            case "pyroDmgBoost":
                pyroDmgBoost += value;
                return pyroDmgBoost;

            case "laserDmg":
                laserDmg += value;
                return laserDmg;
            case "laserDmgBoost":
                laserDmgBoost += value;
                return laserDmgBoost;

            case "fireRate":
                fireRate += value;
                return fireRate;

            case "shotAmount":
                shotAmount += value;
                return shotAmount;

            case "ammo":
                ammo += value;
                // Ammo and reload speed changes are also pushed to the Player's shoot component
                // when a Player exists.
                if (GameObject.FindWithTag("Player"))
                {
                    GameObject.FindWithTag("Player").GetComponent<shoot>().setAmmo();
                }
                return ammo;

            case "reloadSpeed":
                reloadSpeed += value;
                if (GameObject.FindWithTag("Player"))
                {
                    GameObject.FindWithTag("Player").GetComponent<shoot>().setReloadSpeed();
                }
                return reloadSpeed;

            case "movementSpeed":
                movementSpeed += value;
                return movementSpeed;

            case "jumpHeight":
                // Jump height has a floor of 18: 20 plus -5 would give 15, so it is set to 18, and
                // the rest of the delta is not kept.
                if (jumpHeight + value < 18)
                {
                    jumpHeight = 18;
                }
                else
                {
                    jumpHeight += value;
                }
                return jumpHeight;

            case "luck":
                luck += value;
                return luck;

            case "accuracy":
                accuracy += value;
                return accuracy;

            case "projectileSpeed":
                projectileSpeed += value;
                return projectileSpeed;

            case "recoil":
                recoil += value;
                return recoil;

            case "armor":
                armor += value;
                return armor;

            case "scoreGain":
                scoreGain += value;
                return scoreGain;

            case "healthRegen":
                healthRegen += value;
                return healthRegen;

            case "crit":
                crit += value;
                return crit;

            case "critDmg":
                critDmg += value;
                return critDmg;

            case "itemCooldown":
                itemCooldown += value;
                return itemCooldown;

            case "gloating":
                gloating += value;
                return gloating;

            case "shieldBreak":
                shieldBreak += value;
                return shieldBreak;

            default:
                // An unknown name changes nothing and returns 0, which callers cannot tell apart
                // from a stat that really is 0.
                return 0;
        }
    }

    /// <summary>
    /// Reads without side effects, using the same names as setStat.
    /// </summary>
    public float getStat(string stat)
    {
        switch (stat)
        {
            case "maxHP":
                return maxHP;

            case "bulletDmg":
                return bulletDmg;
            case "bulletDmgBoost":
                return bulletDmgBoost;

            case "pyroDmg":
                return pyroDmg;
            case "pyroDmgBoost":
                return pyroDmgBoost;

            case "laserDmg":
                return laserDmg;
            case "laserDmgBoost":
                return laserDmgBoost;

            case "fireRate":
                return fireRate;

            case "shotAmount":
                return shotAmount;

            case "ammo":
                return ammo;

            case "reloadSpeed":
                return reloadSpeed;

            case "movementSpeed":
                return movementSpeed;

            case "jumpHeight":
                return jumpHeight;

            case "luck":
                return luck;

            case "accuracy":
                return accuracy;

            case "projectileSpeed":
                return projectileSpeed;

            case "recoil":
                return recoil;

            case "armor":
                return armor;

            case "scoreGain":
                return scoreGain;

            case "healthRegen":
                return healthRegen;

            case "crit":
                return crit;

            case "critDmg":
                return critDmg;

            case "itemCooldown":
                return itemCooldown;

            case "gloating":
                return gloating;

            case "shieldBreak":
                return shieldBreak;

            default:
                return 0;
        }
    }

    void Awake()
    {
        // The first instance becomes the shared one. Later copies, for example from reloading a
        // scene that holds one, destroy their object and return before DontDestroyOnLoad.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // Keeps the stats object, and so the built stats, across scene loads such as the return to
        // the main menu.
        DontDestroyOnLoad(gameObject);
    }
}
