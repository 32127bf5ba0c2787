/*
 * Runs the player's firing each frame. It reads aim and fire input, picks a firing routine from
 * the selected weapon's type string, spawns and sets up projectiles or a persistent beam, and
 * tracks ammo, heat or charge on one counter shown in two TextMeshPro labels. Most projectile
 * values are a base weapon stat combined with a stats.instance multiplier, read again at spawn
 * time so upgrades apply to the next shot. Fire timing rests on timeCounter: it equals
 * fireRateTotal while ready, a routine fires when it sees that equality and counts down, and the
 * counter is reset once below zero. newWeapon must run before any firing because it installs the
 * weapon model, fire point and base stats. Reloading and overheating set myGameManager.isLoading,
 * which Update also reads to force the trigger off.
 */
using UnityEngine;
using TMPro;

public class shoot : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject fireArm, bullet, muzzleFlash, currentAmmoUI, maxAmmoUI;
    /// <summary>
    /// Aim direction for stick modes 1 and 2, scaled by 100 from the fire point to form
    /// targetPoint. It keeps the last non-zero input, so releasing the stick leaves the aim where
    /// it was. It starts pointing along +x.
    /// </summary>
    private Vector3 lastCoordinates = new Vector3(1, 0, 0);
    private bool bShoot, bReload;
    /// <summary>
    /// timeCounter is the fire cooldown, or the remaining charge time for the charging laser.
    /// interntimeCounter spaces flamethrower particles and is decremented only at the end of
    /// Update. The Total fields hold base values after stat multipliers.
    /// </summary>
    private float fireRate, fireRateTotal, projectileSpeed, shotAmount, recoil, recoilTotal, accuracy, damage, reloadSpeed, reloadSpeedTotal, timeCounter, interntimeCounter;
    /// <summary>
    /// Seconds spent in the current reload, compared against reloadSpeedTotal.
    /// </summary>
    private float reloadCounter;
    /// <summary>
    /// Shared counter whose meaning depends on the weapon: rounds left for magazine weapons, heat
    /// for the overheating laser, charge for the charging laser. shotAmountTotal is the projectile
    /// count of the current salvo.
    /// </summary>
    private int reloadScoreMalus, shotAmountTotal, curAmmo, maxAmmo, maxAmmoTotal;
    private Vector3 spawnPoint, targetPoint;
    private AudioManager audioManager;
    /// <summary>
    /// These flags stop Play from being called every frame for the reload sound and for the looped
    /// flamethrower and ray sounds. They are cleared whenever those sounds are stopped.
    /// </summary>
    private bool bReloadAudio = false, bLoopedAudioPlaying = false;    
    /// <summary>
    /// Half the side of a square around the player's position; in AimMode 0, a mouse point inside
    /// it suppresses firing.
    /// </summary>
    private float playerRadius = 1;
    private Vector3 mousePosition, playerCenter;
    private Transform firePointTransform;
    private weaponManager mWeapon;
    private Weapons curWeapon;
    private GameObject curBullet;
    /// <summary>
    /// Set by the ray gun, the overheating laser and the charging laser when they fire, so Update
    /// keeps servicing them after the trigger is released.
    /// </summary>
    private bool bToggleWeapon = false;
    /// <summary>
    /// True for weapons whose counter is heat or charge. It stops both the Reload button and the
    /// empty-magazine check from starting a reload.
    /// </summary>
    private bool bNotReloadable;
    /// <summary>
    /// Set during an overheat. shootOverheatingLaserGun will not fire until heatControl has brought
    /// the heat back to zero.
    /// </summary>
    private bool bLockShooting;
    /// <summary>
    /// Fractional cooling carried between frames; heatControl subtracts only its whole part from
    /// the heat.
    /// </summary>
    private float overheatCooling;
    private GameObject chargingGlow;
    private bool chargingSoundPlaying = false;

    public void newWeapon()
    {
        // The type string, not the weapon index, selects the extra setup here and the firing
        // routine in Update. Types not listed keep the default magazine setup.
        string weapon = mWeapon.weapons[myGameManager.selectedWeapon].type;

        // initDefault runs first for every weapon, so the cases below only override its results;
        // for example, curAmmo starts full and is then set to 0.
        initDefault();

        switch (weapon)
        {
            case "ohlg":
                // Overheating laser: the counter is heat and starts at zero.
                additionalInitWeaponsWithoutReload();
                break;
            case "clg":
                // Charging laser: the counter shows charge and starts empty, and the glow sprite
                // starts transparent.
                additionalInitWeaponsWithoutReload();
                setChargingGlow();
                break;
        }
        
        // The labels are refreshed after the overrides so they show the final values.
        setUICurAmmo();
        setUIMaxAmmo();
    }

    public void setAmmo()
    {
        // Only the limit changes; curAmmo is clamped to it at its next setCurAmmo call. Example:
        // maxAmmo 12 with an ammo stat of 1.3 gives 15.6, rounded to 16.
        maxAmmoTotal = (int)Mathf.Round(maxAmmo * stats.instance.getStat("ammo"));

        setUICurAmmo();
        setUIMaxAmmo();
    }

    public void setReloadSpeed()
    {
        // A higher reloadSpeed stat shortens the reload: 2 s base with stat 1.25 gives 1.6 s.
        reloadSpeedTotal = reloadSpeed / stats.instance.getStat("reloadSpeed");
    }

    private void initDefault()
    {
        curWeapon = mWeapon.weapons[myGameManager.selectedWeapon];
        
        // Removes the previous weapon model, taken as child 1 of the arm. Unity destroys it at the
        // end of the frame, and the new clone is parented to the same arm.
        Destroy(fireArm.transform.GetChild(1).gameObject);
        GameObject weaponClone = Instantiate(curWeapon.weapon, fireArm.transform);
        // The weapon prefab's first child is the fire point. Every projectile spawns at its
        // position and rotation, and the ray gun's beam is parented under it.
        firePointTransform = weaponClone.transform.GetChild(0);

        fireRate = curWeapon.fireRate;
        // Divisor stats turn a bigger upgrade into a shorter interval, less recoil and a faster
        // reload; multiplier stats raise shot count and magazine size. Example: fireRate 0.5 s
        // with stat 1.25 gives 0.4 s between shots.
        fireRateTotal = fireRate / stats.instance.getStat("fireRate");
        projectileSpeed = curWeapon.projectileSpeed;
        shotAmount = curWeapon.shotAmount;
        shotAmountTotal = (int)Mathf.Round(shotAmount * stats.instance.getStat("shotAmount"));
        recoil = curWeapon.recoil;
        recoilTotal = recoil / stats.instance.getStat("recoil");
        accuracy = curWeapon.accuracy;
        damage = curWeapon.damage;
        maxAmmo = curWeapon.maxAmmo;
        maxAmmoTotal = (int)Mathf.Round(maxAmmo * stats.instance.getStat("ammo"));
        // The magazine starts full.
        curAmmo = maxAmmoTotal;
        reloadSpeed = curWeapon.reloadSpeed;
        reloadSpeedTotal = reloadSpeed / stats.instance.getStat("reloadSpeed");
        reloadScoreMalus = curWeapon.reloadScoreMalus;
        // Setting the cooldown equal to fireRateTotal marks the weapon ready, so the first press
        // fires at once.
        timeCounter = fireRateTotal;
        // Cleared on every switch; the type cases in newWeapon set it again for weapons without
        // reload.
        bNotReloadable = false;
    }

    private void additionalInitWeaponsWithoutReload()
    {
        // The counter becomes heat or charge instead of rounds, so it starts at zero, and
        // reloading is turned off.
        curAmmo = 0;
        bNotReloadable = true;
    }

    private void setChargingGlow()
    {
        // The glow is child 1 of the weapon clone, a sibling of the fire point. Alpha 0 hides it
        // until charging raises it.
        chargingGlow = firePointTransform.parent.GetChild(1).gameObject;
        Color chargingGlowColor = new Vector4(1, 1, 1, 0);
        chargingGlow.GetComponent<SpriteRenderer>().color = chargingGlowColor;
    }

    private void shootDefault()
    {
        // Below zero, the cycle has passed: the interval is recalculated from the current fireRate
        // stat and the counter reset, which also lets this same call fire.
        if (timeCounter < 0)
        {
            fireRateTotal = fireRate / stats.instance.getStat("fireRate");
            timeCounter = fireRateTotal;
        }
        
        // Exact equality is the ready test. It holds right after the counter was assigned
        // fireRateTotal, so one shot fires per cycle before the counter is decremented below.
        if (timeCounter == fireRateTotal)
        {
            spawnPoint = firePointTransform.position;

            if (myGameManager.AimMode == 0)
            {
                // Mouse mode aims at the world point Update read this frame. Stick modes aim 100
                // units along lastCoordinates, so a diagonal (1,1) aims at 45 degrees and farther
                // away than a cardinal direction.
                targetPoint = mousePosition;
            }
            else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
            {
                targetPoint = spawnPoint + lastCoordinates * 100;
            }

            // Salvo (Mehrere Projektile gleichzeitig spawnen)
            if (Random.Range(Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount")), Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"))) <= shotAmount * stats.instance.getStat("shotAmount"))
            {
                // Rounds a fractional shot count at random so the average matches it. With
                // shotAmount times stat = 2.3, a value drawn from 2 to 3 falls at or below 2.3
                // about 30 percent of the time, giving 3 shots, otherwise 2. A whole number such
                // as 3 gives Range(3, 3) = 3, so always 3.
                shotAmountTotal = (int)Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"));
            }
            else
            {
                shotAmountTotal = (int)Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount"));
            }

            // This routine spawns the bullet field prefab even when curWeapon.bullet is set,
            // unlike the other routines.
            curBullet = bullet;

            // The whole salvo spawns in this frame, yet setCurAmmo below takes one round for the
            // salvo, however many projectiles it holds.
            for (int i = 1; i <= shotAmountTotal; i++)
            {
                spawnBullet();
            }

            // Spielerwaffe
            setCurAmmo(-1);
            audioManager.Play("gun1");
            // shotsFired counts trigger cycles, not projectiles.
            myGameManager.shotsFired += 1;
        }

        timeCounter -= Time.deltaTime;
    }

    private void spawnBullet()
    {
        GameObject newBullet = Instantiate(curBullet, firePointTransform.position, firePointTransform.rotation);

        // Every projectile of a salvo gets the same spawn and target points. Accuracy is divided
        // by the accuracy stat, so a higher stat passes a smaller value on.
        newBullet.GetComponent<shootBullet>().spawnPoint = spawnPoint;
        newBullet.GetComponent<shootBullet>().targetPoint = targetPoint;
        newBullet.GetComponent<shootBullet>().speed = projectileSpeed * stats.instance.getStat("projectileSpeed");
        newBullet.GetComponent<shootBullet>().accuracy = accuracy / stats.instance.getStat("accuracy");

        // The crit stat acts as a probability: at 0.2, about one bullet in five is a crit. Each
        // projectile rolls separately, so a salvo can mix crits and normal hits.
        if (Random.Range(0.0f, 1.0f) < stats.instance.getStat("crit"))
        {
            // Example: damage 10, bulletDmg 2 and bulletDmgBoost 1.5 give 18, and with critDmg 2 a
            // crit deals 36. Crits are tinted reddish.
            newBullet.GetComponent<bullet>().damage = (damage + stats.instance.getStat("bulletDmg")) * stats.instance.getStat("bulletDmgBoost") * stats.instance.getStat("critDmg");
            newBullet.GetComponent<SpriteRenderer>().color = new Color(1, 0.7f, 0.7f, 1);
        }
        else
        {
            newBullet.GetComponent<bullet>().damage = (damage + stats.instance.getStat("bulletDmg")) * stats.instance.getStat("bulletDmgBoost");
        }
            
        newBullet.GetComponent<bullet>().shooterTag = "Player";

        // Recoil and the muzzle flash are applied per projectile, so a three-shot salvo pushes the
        // player three times.
        gameObject.GetComponent<playercontroller>().setRecoil(getRecoil());

        Instantiate(muzzleFlash, firePointTransform.position, firePointTransform.rotation);
    }

    private void shootFlamethrower()
    {
        if (timeCounter < 0)
        {
            fireRateTotal = fireRate / stats.instance.getStat("fireRate");
            timeCounter = fireRateTotal;
        }

        // Flame particles run on their own timer, apart from the ammo cycle. Update decrements
        // this timer every frame even when idle, so after any pause longer than one gap the first
        // frame of a burst spawns at once.
        if (interntimeCounter < 0)
        {
            spawnPoint = firePointTransform.position;

            if (myGameManager.AimMode == 0)
            {
                targetPoint = mousePosition;
            }
            else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
            {
                targetPoint = spawnPoint + lastCoordinates * 100;
            }

            // A weapon may carry its own projectile prefab; the bullet field is the fallback.
            if (curWeapon.bullet != null)
            {
                curBullet = curWeapon.bullet;
            }
            else
            {
                curBullet = bullet;
            }
            
            spawnFire();
            
            // The looped sound starts once per burst. Update stops it and clears the flag when the
            // trigger is released or play is suspended.
            if (!bLoopedAudioPlaying)
            {
                audioManager.Play("flamethrower");
                bLoopedAudioPlaying = true;
            }
            
            // Gap between particles, e.g. fireRateTotal 0.5 s over 10 shots gives 0.05 s. At most
            // one particle spawns per call, so a gap shorter than a frame still yields one per
            // frame.
            interntimeCounter = fireRateTotal / (shotAmount * stats.instance.getStat("shotAmount"));
        }

        // Spielerwaffe
        if (timeCounter == fireRateTotal)
        {
            // Ammo drops once per fire-rate cycle while the flame runs, regardless of how many
            // particles spawned.
            setCurAmmo(-1);
            myGameManager.shotsFired += 1;
        }

        timeCounter -= Time.deltaTime;
    }

    private void spawnFire()
    {
        GameObject fireClone = Instantiate(curBullet, firePointTransform.position, firePointTransform.rotation);

        fireClone.GetComponent<shootBullet>().spawnPoint = spawnPoint;
        fireClone.GetComponent<shootBullet>().targetPoint = targetPoint;
        // Flames use a fixed speed and some gravity. projectileSpeed goes into maxTimer below
        // instead.
        fireClone.GetComponent<shootBullet>().speed = 15;
        fireClone.GetComponent<shootBullet>().accuracy = accuracy / stats.instance.getStat("accuracy");
        fireClone.GetComponent<shootBullet>().gravity = 0.5f;
            
        if (Random.Range(0.0f, 1.0f) < stats.instance.getStat("crit"))
        {
            // Weapon damage is split across one cycle's particles before the pyro bonus is added.
            // Example: damage 20 over 10 particles gives 2 + pyroDmg each, times pyroDmgBoost, and
            // times critDmg on a crit.
            fireClone.GetComponent<fire>().damage = (damage / (shotAmount * stats.instance.getStat("shotAmount")) + stats.instance.getStat("pyroDmg")) * stats.instance.getStat("pyroDmgBoost") * stats.instance.getStat("critDmg");
            fireClone.GetComponent<SpriteRenderer>().color = new Color(1, 0.7f, 0.7f, 1);
        }
        else
        {
            fireClone.GetComponent<fire>().damage = (damage / (shotAmount * stats.instance.getStat("shotAmount")) + stats.instance.getStat("pyroDmg")) * stats.instance.getStat("pyroDmgBoost");
        }
            
        fireClone.GetComponent<fire>().shooterTag = "Player";
        // Example: projectileSpeed 10 with stat 1 gives 0.1 × 10 = 1.
        fireClone.GetComponent<fire>().maxTimer = 0.1f * projectileSpeed * stats.instance.getStat("projectileSpeed");
    }

    private void shootRocketLauncher()
    {
        if (timeCounter < 0)
        {
            fireRateTotal = fireRate / stats.instance.getStat("fireRate");
            timeCounter = fireRateTotal;
        }
        
        // Same ready test and salvo rounding as shootDefault; this routine plays no sound of its
        // own.
        if (timeCounter == fireRateTotal)
        {
            spawnPoint = firePointTransform.position;

            if (myGameManager.AimMode == 0)
            {
                targetPoint = mousePosition;
            }
            else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
            {
                targetPoint = spawnPoint + lastCoordinates * 100;
            }

            // Salvo (Mehrere Projektile gleichzeitig spawnen)
            if (Random.Range(Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount")), Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"))) <= shotAmount * stats.instance.getStat("shotAmount"))
            {
                shotAmountTotal = (int)Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"));
            }
            else
            {
                shotAmountTotal = (int)Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount"));
            }

            if (curWeapon.bullet != null)
            {
                curBullet = curWeapon.bullet;
            }
            else
            {
                curBullet = bullet;
            }

            for (int i = 1; i <= shotAmountTotal; i++)
            {
                spawnRocket();
            }

            setCurAmmo(-1);
            myGameManager.shotsFired += 1;
        }

        timeCounter -= Time.deltaTime;
    }

    private void spawnRocket()
    {
        GameObject rocketClone = Instantiate(curBullet, firePointTransform.position, firePointTransform.rotation);

        // Damage und Schussgenauigkeit als Argumente mitgeben (shootBullet - damageAOE)
        rocketClone.GetComponent<rocket>().spawnPoint = spawnPoint;
        // The rocket gets the aim point in its targetDirection field. Its damage uses the pyro
        // stats, as flames and grenades do.
        rocketClone.GetComponent<rocket>().targetDirection = targetPoint;
        rocketClone.GetComponent<rocket>().speed = projectileSpeed * stats.instance.getStat("projectileSpeed");
        rocketClone.GetComponent<rocket>().accuracy = accuracy / stats.instance.getStat("accuracy");
            
        if (Random.Range(0.0f, 1.0f) < stats.instance.getStat("crit"))
        {
            rocketClone.GetComponent<rocket>().damage = (damage + stats.instance.getStat("pyroDmg")) * stats.instance.getStat("pyroDmgBoost") * stats.instance.getStat("critDmg");
            // The tint goes to the first SpriteRenderer found on the rocket or its children.
            rocketClone.GetComponentInChildren<SpriteRenderer>().color = new Color(1, 0.7f, 0.7f, 1);
        }
        else
        {
            rocketClone.GetComponent<rocket>().damage = (damage + stats.instance.getStat("pyroDmg")) * stats.instance.getStat("pyroDmgBoost");
        }
            
        rocketClone.GetComponent<rocket>().shooterTag = "Player";
        
        gameObject.GetComponent<playercontroller>().setRecoil(getRecoil());

        Instantiate(muzzleFlash, firePointTransform.position, firePointTransform.rotation);
    }

    private void shootGrenadeLauncher()
    {
        if (timeCounter < 0)
        {
            fireRateTotal = fireRate / stats.instance.getStat("fireRate");
            timeCounter = fireRateTotal;
        }

        if (timeCounter == fireRateTotal)
        {
            spawnPoint = firePointTransform.position;

            if (myGameManager.AimMode == 0)
            {
                targetPoint = mousePosition;
            }
            else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
            {
                targetPoint = spawnPoint + lastCoordinates * 100;
            }

            // Salvo (Mehrere Projektile gleichzeitig spawnen)
            if (Random.Range(Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount")), Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"))) <= shotAmount * stats.instance.getStat("shotAmount"))
            {
                shotAmountTotal = (int)Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"));
            }
            else
            {
                shotAmountTotal = (int)Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount"));
            }

            if (curWeapon.bullet != null)
            {
                curBullet = curWeapon.bullet;
            }
            else
            {
                curBullet = bullet;
            }

            for (int i = 1; i <= shotAmountTotal; i++)
            {
                spawnGrenade();
            }
            
            setCurAmmo(-1);
            myGameManager.shotsFired += 1;
            audioManager.Play("grenade-launch");
        }

        timeCounter -= Time.deltaTime;
    }

    private void spawnGrenade()
    {
        GameObject grenadeClone = Instantiate(curBullet, firePointTransform.position, firePointTransform.rotation);

        grenadeClone.GetComponent<grenadeProjectile>().spawnPoint = spawnPoint;
        grenadeClone.GetComponent<grenadeProjectile>().target = targetPoint;
        // Each grenade gets a random speed offset of up to ±1, divided by the accuracy stat; a
        // stat of 2 narrows it to ±0.5.
        grenadeClone.GetComponent<grenadeProjectile>().speed = projectileSpeed * stats.instance.getStat("projectileSpeed") + Random.Range(-1f, 1f) / stats.instance.getStat("accuracy");
        grenadeClone.GetComponent<grenadeProjectile>().accuracy = accuracy / stats.instance.getStat("accuracy");

        if (Random.Range(0.0f, 1.0f) < stats.instance.getStat("crit"))
        {
            grenadeClone.GetComponent<grenadeProjectile>().damage = (damage + stats.instance.getStat("pyroDmg")) * stats.instance.getStat("pyroDmgBoost") * stats.instance.getStat("critDmg");
            // The crit tint goes on the grenade's first child sprite.
            grenadeClone.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 0.7f, 0.7f, 1);
        }
        else
        {
            grenadeClone.GetComponent<grenadeProjectile>().damage = (damage + stats.instance.getStat("pyroDmg")) * stats.instance.getStat("pyroDmgBoost");
        }

        grenadeClone.GetComponent<grenadeProjectile>().shooterTag = "Player";

        // Grenades and laser bolts apply recoil but spawn no muzzle flash.
        gameObject.GetComponent<playercontroller>().setRecoil(getRecoil());
    }

    private void shootLaserGun()
    {
        if (timeCounter < 0)
        {
            fireRateTotal = fireRate / stats.instance.getStat("fireRate");
            timeCounter = fireRateTotal;
        }
        
        // Same timing and salvo rounding as shootDefault, but it uses the weapon's own projectile
        // when it has one.
        if (timeCounter == fireRateTotal)
        {
            spawnPoint = firePointTransform.position;

            if (myGameManager.AimMode == 0)
            {
                targetPoint = mousePosition;
            }
            else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
            {
                targetPoint = spawnPoint + lastCoordinates * 100;
            }

            // Salvo (Mehrere Projektile gleichzeitig spawnen)
            if (Random.Range(Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount")), Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"))) <= shotAmount * stats.instance.getStat("shotAmount"))
            {
                shotAmountTotal = (int)Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"));
            }
            else
            {
                shotAmountTotal = (int)Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount"));
            }

            if (curWeapon.bullet != null)
            {
                curBullet = curWeapon.bullet;
            }
            else
            {
                curBullet = bullet;
            }

            for (int i = 1; i <= shotAmountTotal; i++)
            {
                spawnLaser();
            }

            setCurAmmo(-1);
            audioManager.Play("laser-player-single-shot");
            myGameManager.shotsFired += 1;
        }

        timeCounter -= Time.deltaTime;
    }

    private void spawnLaser()
    {
        GameObject newBullet = Instantiate(curBullet, firePointTransform.position, firePointTransform.rotation);

        newBullet.GetComponent<shootBullet>().spawnPoint = spawnPoint;
        newBullet.GetComponent<shootBullet>().targetPoint = targetPoint;
        newBullet.GetComponent<shootBullet>().speed = projectileSpeed * stats.instance.getStat("projectileSpeed");
        newBullet.GetComponent<shootBullet>().accuracy = accuracy / stats.instance.getStat("accuracy");
            
        if (Random.Range(0.0f, 1.0f) < stats.instance.getStat("crit"))
        {
            // Laser bolts scale with laserDmg and laserDmgBoost instead of the bullet stats.
            newBullet.GetComponent<bullet>().damage = (damage + stats.instance.getStat("laserDmg")) * stats.instance.getStat("laserDmgBoost") * stats.instance.getStat("critDmg");
            newBullet.GetComponent<SpriteRenderer>().color = new Color(1, 0.7f, 0.7f, 1);
        }
        else
        {
            newBullet.GetComponent<bullet>().damage = (damage + stats.instance.getStat("laserDmg")) * stats.instance.getStat("laserDmgBoost");
        }
            
        newBullet.GetComponent<bullet>().shooterTag = "Player";

        gameObject.GetComponent<playercontroller>().setRecoil(getRecoil());
    }

    private void shootRayGun()
    {
        if (timeCounter < 0)
        {
            fireRateTotal = fireRate / stats.instance.getStat("fireRate");
            timeCounter = fireRateTotal;
        }

        // Unlike the cycle-based routines, the ray gun updates aim, beam and recoil on every frame
        // the trigger is held; only ammo use waits for the cycle.
        spawnPoint = firePointTransform.position;
        
        if (myGameManager.AimMode == 0)
        {
            targetPoint = mousePosition;
        }
        else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
        {
            targetPoint = spawnPoint + lastCoordinates * 100;
        }

        // Makes castRayLaser show the beam and lets Update hide it once the trigger is released.
        bToggleWeapon = true;

        castRayLaser();
        // Recoil is applied every frame while the beam is on.
        gameObject.GetComponent<playercontroller>().setRecoil(getRecoil());

        if (!bLoopedAudioPlaying)
        {
            audioManager.Play("laser-player");
            bLoopedAudioPlaying = true;
        }
        
        // Spielerwaffe
        if (timeCounter == fireRateTotal)
        {
            setCurAmmo(-1);
            myGameManager.shotsFired += 1;
        }

        timeCounter -= Time.deltaTime;
    }

    private void castRayLaser()
    {
        // The beam prefab is created once under the fire point and reused on later calls, so it
        // moves and turns with the weapon. Its child 0 is the stretched line and child 1 the end
        // flare.
        if (firePointTransform.childCount == 0)
        {
            Instantiate(curWeapon.bullet, firePointTransform.position, firePointTransform.rotation, firePointTransform); // Spawn Laser
        }

        Transform laserClone = firePointTransform.GetChild(0), line = laserClone.GetChild(0), flare = laserClone.GetChild(1);

        // projectileSpeed serves as the beam's range.
        float range = projectileSpeed * stats.instance.getStat("projectileSpeed");
        // Damage grows with shot count and fire rate. Example: damage 5, laserDmg 1, boost 1,
        // shotAmount 2 and fireRate 0.5, with all stats at 1, give 6 × 2 × 0.5 = 6.
        float dmg = (damage + stats.instance.getStat("laserDmg")) * stats.instance.getStat("laserDmgBoost") * (shotAmount * stats.instance.getStat("shotAmount")) * (fireRate * stats.instance.getStat("fireRate"));

        if (bToggleWeapon)
        {
            line.gameObject.SetActive(true);
            flare.gameObject.SetActive(true);
            
            // Only the Ground layer blocks the beam. The cast runs along the beam's right (local
            // x) direction and is repeated to read the hit.
            if (Physics2D.Raycast(laserClone.position, laserClone.right, range, LayerMask.GetMask("Ground")))
            {
                RaycastHit2D hit = Physics2D.Raycast(laserClone.position, laserClone.right, range, LayerMask.GetMask("Ground"));
                // Scale and offset convert world distance into the sprites' units: a hit at 3
                // units scales the line to 3 × 20 × 2.3 = 138 and places the flare at 3 × 2.3 +
                // 0.08 = 6.98.
                line.localScale = new Vector3(hit.distance * 20 * 2.3f, 1, 1);
                flare.localPosition = new Vector3(hit.distance * 2.3f + 0.08f, 0, 0);
            }
            else
            {                
                // With no ground in reach, the beam runs its full range.
                line.localScale = new Vector3(range * 20 * 2.3f, 1, 1);
                flare.localPosition = new Vector3(range * 2.3f + 0.08f, 0, 0);
            }

            // The crit roll happens on every call, so damage and tint can change from frame to
            // frame. The else branch sets the tint back to white.
            if (Random.Range(0.0f, 1.0f) < stats.instance.getStat("crit"))
            {
                line.GetComponent<laserDamage>().damage = dmg * stats.instance.getStat("critDmg");
                line.GetComponent<SpriteRenderer>().color = new Color(1, 0.7f, 0.7f, 1);
                flare.GetComponent<SpriteRenderer>().color = new Color(1, 0.7f, 0.7f, 1);
            }
            else
            {
                line.GetComponent<laserDamage>().damage = dmg;
                line.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                flare.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
        }
        else
        {
            // Hiding keeps the beam object alive for reuse on the next press.
            line.gameObject.SetActive(false);
            flare.gameObject.SetActive(false);
        }
    }

    private void shootOverheatingLaserGun()
    {
        if (timeCounter < 0)
        {
            fireRateTotal = fireRate / stats.instance.getStat("fireRate");
            timeCounter = fireRateTotal;
        }

        // Firing waits for both the ready cycle and the end of any overheat.
        if (timeCounter == fireRateTotal && !bLockShooting)
        {
            spawnPoint = firePointTransform.position;

            if (myGameManager.AimMode == 0)
            {
                targetPoint = mousePosition;
            }
            else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
            {
                targetPoint = spawnPoint + lastCoordinates * 100;
            }

            // Salvo (Mehrere Projektile gleichzeitig spawnen)
            if (Random.Range(Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount")), Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"))) <= shotAmount * stats.instance.getStat("shotAmount"))
            {
                shotAmountTotal = (int)Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"));
            }
            else
            {
                shotAmountTotal = (int)Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount"));
            }

            if (curWeapon.bullet != null)
            {
                curBullet = curWeapon.bullet;
            }
            else
            {
                curBullet = bullet;
            }

            for (int i = 1; i <= shotAmountTotal; i++)
            {
                spawnLaser();
            }

            // Heat, not ammo: each cycle adds the weapon's damage cut to an int, clamped at
            // maxAmmoTotal by setCurAmmo. Example: damage 12.7 adds 12 heat.
            setCurAmmo((int)damage);
            audioManager.Play("laser-player-single-shot");
            myGameManager.shotsFired += 1;
            // From the first shot on, Update calls heatControl every frame.
            bToggleWeapon = true;
        }

        timeCounter -= Time.deltaTime;
    }

    private void heatControl()
    {
        // Reaching the limit locks the gun and sets isLoading, which also forces bShoot off in
        // Update. Firing stays off until the heat is back to zero.
        if (curAmmo >= maxAmmoTotal && !bLockShooting)
        {
            bLockShooting = true;
            audioManager.Play("overheated1");
            myGameManager.isLoading = true;
        }
        
        if (curAmmo > 0)
        {
            // Only whole points are removed, and only once the carry exceeds 1, so at least 2 at a
            // time. The fraction stays in overheatCooling for later frames.
            if ((int)overheatCooling > 1)
            {
                setCurAmmo((int)(-1 * overheatCooling));
                overheatCooling -= (int)overheatCooling;
            }
            
            // Cooling runs at maxAmmoTotal / reloadSpeedTotal per second, so a full bar empties in
            // roughly reloadSpeedTotal seconds. Example: 100 with 2 s is 50 per second, about 0.83
            // per frame at 60 fps; after three frames 2.5 removes 2 and keeps 0.5.
            overheatCooling += Time.deltaTime * (maxAmmoTotal / reloadSpeedTotal);
        }
        else
        {
            // While the heat is zero this branch runs every frame, so the lock, the overheat sound
            // and isLoading are cleared again on each call.
            bLockShooting = false;
            audioManager.Stop("overheated1");
            myGameManager.isLoading = false;
        }
    }

    /// <summary>
    /// charging is true when called from the fire switch in Update and false from Update's release
    /// handling.
    /// </summary>
    private void shootChargingLaserGun(bool charging = true)
    {
        fireRateTotal = (fireRate / stats.instance.getStat("fireRate")); // Always recalculate on update so upgrades work immediately

        if (charging)
        {
            // While held, the counter runs down from fireRateTotal; dropping below zero means
            // fully charged, so the salvo fires and the charge restarts from full time.
            if (timeCounter < 0)
            {
                timeCounter = fireRateTotal;
                spawnPoint = firePointTransform.position;

                if (myGameManager.AimMode == 0)
                {
                    targetPoint = mousePosition;
                }
                else if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
                {
                    targetPoint = spawnPoint + lastCoordinates * 100;
                }

                // Salvo (Mehrere Projektile gleichzeitig spawnen)
                if (Random.Range(Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount")), Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"))) <= shotAmount * stats.instance.getStat("shotAmount"))
                {
                    shotAmountTotal = (int)Mathf.Ceil(shotAmount * stats.instance.getStat("shotAmount"));
                }
                else
                {
                    shotAmountTotal = (int)Mathf.Floor(shotAmount * stats.instance.getStat("shotAmount"));
                }

                if (curWeapon.bullet != null)
                {
                    curBullet = curWeapon.bullet;
                }
                else
                {
                    curBullet = bullet;
                }

                for (int i = 1; i <= shotAmountTotal; i++)
                {
                    spawnLaser();
                }

                audioManager.Play("laser-player-single-shot");
                myGameManager.shotsFired += 1;
                chargingSoundPlaying = false;
            }

            // Keeps Update calling the release branch after the trigger is let go.
            bToggleWeapon = true;
            timeCounter -= Time.deltaTime;
        }
        else
        {
            // On release, the charge drains at the rate it built, with the counter climbing back
            // to fireRateTotal. It can overshoot by up to one frame's time; once there,
            // bToggleWeapon is cleared and Update stops calling this.
            if (timeCounter < fireRateTotal)
            {
                timeCounter += Time.deltaTime;
            }
            if (timeCounter >= fireRateTotal)
            {
                bToggleWeapon = false;
            }

            chargingSoundPlaying = false;
        }

        // Calculate progress and update UI
        float chargeProgress = 1 - timeCounter / fireRateTotal;

        // Make ammo bar go from 0 to maximum charge
        curAmmo = 0;
        // chargeProgress is 0 with full time left and 1 at zero; e.g. fireRateTotal 2 s with 0.5 s
        // left gives 0.75. Zeroing curAmmo first turns setCurAmmo's add into a set, with its clamp
        // to 0..maxAmmoTotal and label refresh.
        setCurAmmo((int)globalFunctions.EaseOutQuad(0,maxAmmoTotal,chargeProgress));

        // Make Glow Sprite visible
        Color chargingGlowColor = new Vector4(1, 1, 1, globalFunctions.EaseInQuad(0, 1, chargeProgress));
        chargingGlow.GetComponent<SpriteRenderer>().color = chargingGlowColor;

        // Charging Sound: it starts again after each shot while the trigger is held
        if (charging && !chargingSoundPlaying && chargeProgress > 0)
        {
            chargingSoundPlaying = true;
            audioManager.Play("laser-charge-player");
        }
        // The charge sound stops on every release frame, while the charge runs down.
        if (!chargingSoundPlaying)
        {
            audioManager.Stop("laser-charge-player");
        }
    }

    private Vector3 getRecoil() // Recoil als Vektor, z.B für Screenshake
    {
        // Stays zero when the weapon's base recoil is 0 or less.
        Vector3 recoilVector = new Vector3(0, 0, 0);
        
        if (recoil > 0)
        {
            // Winkel berechnen
            float distanceX = targetPoint.x - spawnPoint.x;
            float distanceY = targetPoint.y - spawnPoint.y;
            // The angle is measured from the vertical. A purely horizontal aim divides by zero,
            // which in float math gives an infinite ratio and a 90-degree angle rather than an
            // exception.
            float angle = Mathf.Atan(distanceX / distanceY);

            // A higher recoil stat gives less push.
            recoilTotal = recoil / stats.instance.getStat("recoil");

            // Both components are taken as magnitudes, then given signs opposite to the aim, so
            // the vector points away from the target with length recoilTotal. Example: 3 right and
            // 4 up with recoilTotal 2 give sin 0.6 and cos 0.8, so (−1.2, −1.6).
            float addVecX = Mathf.Abs(Mathf.Sin(angle) * recoilTotal); // Verlangsamung durch Recoil-Upgrade
            float addVecY = Mathf.Abs(Mathf.Cos(angle) * recoilTotal);

            if (distanceX > 0)
            {
                addVecX *= -1; // Ändert die Richtung (90° theoretisch), sodass X negativ ist
            }
            
            if (distanceY > 0)
            {
                addVecY *= -1; // Wie oben, Y negativ
            }

            recoilVector = new Vector3(addVecX, addVecY, 0);
        }

        return recoilVector;
    }

    private void reload()
    {
        if (!bReloadAudio)
        {
            audioManager.Play("reload1");
            bReloadAudio = true;
        }

        // Completion is checked before this frame's time is added, so it lands on the first frame
        // after the counter passed reloadSpeedTotal. Example: 1.5 s base with stat 1.5 gives a 1 s
        // reload.
        if (reloadCounter >= reloadSpeedTotal)
        {
            // Adding maxAmmoTotal and clamping fills the magazine from any level.
            setCurAmmo(maxAmmoTotal);
            bReload = false;
            reloadCounter = 0;
            // The weapon is ready at once after the reload, and each reload costs reloadScoreMalus
            // points of score.
            timeCounter = fireRateTotal;
            myGameManager.isLoading = false;
            myGameManager.score -= reloadScoreMalus;
            
            audioManager.Stop("reload1");
            bReloadAudio = false;
        }
        
        // This still runs after completion, so the next reload starts with one frame already
        // counted.
        reloadCounter += Time.deltaTime;
    }

    public void setCurAmmo(int ammo)
    {
        // Adds rather than sets: callers pass negative values to spend and positive values to
        // refill. The result is clamped to 0..maxAmmoTotal; e.g. 5 − 7 gives 0, and 28 + 5 with a
        // limit of 30 gives 30.
        curAmmo += ammo;
     
        if (curAmmo < 0)
        {
            curAmmo = 0;
        }
        else if (curAmmo > maxAmmoTotal)
        {
            curAmmo = maxAmmoTotal;
        }

        setUICurAmmo();
    }

    private void setUICurAmmo()
    {
        // String concatenation turns the int into label text.
        currentAmmoUI.GetComponent<TextMeshProUGUI>().text = "" + curAmmo;
    }

    private void setUIMaxAmmo()
    {
        maxAmmoUI.GetComponent<TextMeshProUGUI>().text = "" + maxAmmoTotal;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        // The singletons are fetched before newWeapon, which reads the weapon list from
        // weaponManager.
        mWeapon = weaponManager.instance;
        audioManager = AudioManager.instance;
        newWeapon();
        // Clears any loading state left in the game manager so the trigger works from the start.
        myGameManager.isLoading = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Looping sounds are stopped while play is suspended, and start again with the next shot
        // after it. Returning early also freezes every timer, interntimeCounter included.
        if (myGameManager.isGameOver || myGameManager.lockPlayerControls || myGameManager.isPaused)
        {
            audioManager.Stop("reload1");
            audioManager.Stop("flamethrower");
            audioManager.Stop("laser-player");
            audioManager.Stop("overheated1");
            bReloadAudio = false;
            bLoopedAudioPlaying = false;
            return;
        }
        else
        {
            // Modes 1 and 2 aim with axes instead of the mouse; mode 2 reads the movement axes, so
            // aim follows movement.
            if (myGameManager.AimMode == 1 || myGameManager.AimMode == 2)
            {
                string aimHorizontal = "AimHorizontal";
                string aimVertical = "AimVertical";

                if (myGameManager.AimMode == 2)
                {
                    aimHorizontal = "Horizontal";
                    aimVertical = "Vertical";
                }

                // Any non-zero input becomes the aim with its raw magnitudes, so an analog (0.5,
                // 0.5) gives a shorter vector than (1, 1).
                if (Input.GetAxisRaw(aimHorizontal) != 0 || Input.GetAxisRaw(aimVertical) != 0)
                {
                    lastCoordinates = new Vector3(Input.GetAxisRaw(aimHorizontal), Input.GetAxisRaw(aimVertical), 0);
                }

                // A purely horizontal or vertical input is then snapped to a unit vector, so 0.4
                // on the horizontal axis alone aims at exactly (1, 0, 0). Diagonals keep their raw
                // values.
                if ((Input.GetAxisRaw(aimHorizontal) > 0) && (Input.GetAxisRaw(aimVertical) == 0))
                {
                    lastCoordinates = new Vector3(1, 0, 0);
                }
                else if ((Input.GetAxisRaw(aimHorizontal) < 0) && (Input.GetAxisRaw(aimVertical) == 0))
                {
                    lastCoordinates = new Vector3(-1, 0, 0);
                }
                else if ((Input.GetAxisRaw(aimHorizontal) == 0) && (Input.GetAxisRaw(aimVertical) > 0))
                {
                    lastCoordinates = new Vector3(0, 1, 0);
                }
                else if ((Input.GetAxisRaw(aimHorizontal) == 0) && (Input.GetAxisRaw(aimVertical) < 0))
                {
                    lastCoordinates = new Vector3(0, -1, 0);
                }
            }

            // The trigger counts as held on the press frame, or while the Fire1 axis reads exactly
            // 1.
            if (Input.GetButtonDown("Fire1") || Input.GetAxisRaw("Fire1") == 1)
            {
                bShoot = true;
            }

            // A release, any axis value below 1, or a pause, game over or loading state cancels
            // it. This check runs second, so it wins in the same frame, and reloads and overheats
            // keep the gun from firing.
            if (Input.GetButtonUp("Fire1") || Input.GetAxisRaw("Fire1") < 1 || myGameManager.isPaused || myGameManager.isGameOver || myGameManager.isLoading)
            {
                bShoot = false;
            }

            // Manual reload happens on button release: emptying the magazine here lets the empty
            // check below start the reload in the same frame. It is ignored when the magazine is
            // full or the weapon has no reload.
            if (Input.GetButtonUp("Reload"))
            {
                if (curAmmo < maxAmmoTotal)
                {
                    if (!bNotReloadable)
                    {
                        setCurAmmo(-curAmmo);
                    }
                }
            }

            // An empty magazine starts a reload automatically; weapons without reload stay at
            // zero.
            if (curAmmo <= 0)
            {
                if (!bNotReloadable)
                {
                    bReload = true;
                }
            }
            
            // Releasing the trigger ends the looped flamethrower and ray-gun sounds.
            if (bLoopedAudioPlaying && !bShoot)
            {
                audioManager.Stop("flamethrower");
                audioManager.Stop("laser-player");
                bLoopedAudioPlaying = false;
            }

            // Continuous weapons get their per-frame upkeep here, before firing. The overheating
            // laser cools every frame, the ray gun hides its beam on release, and the charging
            // laser drains its charge on release.
            if (bToggleWeapon)
            {
                switch (mWeapon.weapons[myGameManager.selectedWeapon].type)
                {
                    case "ohlg":
                        heatControl();
                        break;
                    case "rg":
                        if (!bShoot) //letztendlich wird die if-Abfrage so gesetzt, dass bToggleWeapon bei false-bShoot immer false ist
                        {
                            bToggleWeapon = false;
                            castRayLaser();
                        }
                        break;
                    case "clg":
                        if (!bShoot)
                        {
                            shootChargingLaserGun(false);

                        }
                        break;
                }
            }

            if (bReload)
            {
                // Stats are read again on every reload frame, so upgrades gained mid-reload change
                // the refill size and the duration.
                myGameManager.isLoading = true;

                maxAmmoTotal = (int)Mathf.Round(maxAmmo * stats.instance.getStat("ammo"));
                reloadSpeedTotal = reloadSpeed / stats.instance.getStat("reloadSpeed");

                reload();
            }
            else
            {
                if (bShoot)
                {
                    if (myGameManager.AimMode == 0)
                    {
                        // The mouse position is read only while the trigger is held, so
                        // mousePosition otherwise keeps the value from the last shot.
                        mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        playerCenter = transform.position;
                        // Firing is skipped while the cursor is inside a square of side 2 ×
                        // playerRadius on the player. This early return also skips the
                        // interntimeCounter decrement at the end of Update.
                        if (mousePosition.x > playerCenter.x - playerRadius && mousePosition.x < playerCenter.x + playerRadius && mousePosition.y > playerCenter.y - playerRadius && mousePosition.y < playerCenter.y + playerRadius)
                        {
                            return;
                        }
                    }

                    // Any type string not listed falls through to shootDefault.
                    switch (mWeapon.weapons[myGameManager.selectedWeapon].type)
                    {
                        case "ft":
                            shootFlamethrower();
                            break;
                        case "rl":
                            shootRocketLauncher(); //rl to jest rocket launcher yo
                            break;
                        case "gl":
                            shootGrenadeLauncher();
                            break;
                        case "lg":
                            shootLaserGun();
                            break;
                        case "rg":
                            shootRayGun();
                            break;
                        case "ohlg":
                            shootOverheatingLaserGun();
                            break;
                        case "clg":
                            shootChargingLaserGun();
                            break;
                        default:
                            shootDefault();
                            break;
                    }
                }
                else
                {
                    // Between presses the cooldown keeps running, so tapping cannot fire faster
                    // than the cycle. Once the counter drops below zero it is reset to ready, and
                    // a counter already at fireRateTotal stays there. The charging laser is
                    // excluded because its release branch manages the counter.
                    if (mWeapon.weapons[myGameManager.selectedWeapon].type != "clg")
                    {
                        if (timeCounter < fireRateTotal)
                        {
                            timeCounter -= Time.deltaTime;
                        }

                        if (timeCounter < 0)
                        {
                            timeCounter = fireRateTotal;
                        }
                    }
                }
            }
        }

        // Runs every frame whether or not the trigger is held; only the flamethrower reads this
        // timer.
        interntimeCounter -= Time.deltaTime;
    }
}
