using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>The player's weapons (one of each type shoot.cs knows) and the impact grenade.</summary>
    public static class PlayerWeapons
    {
        /// <summary>
        /// The weapons of weaponManager, a new array each call over prefabs made once per boot.
        /// The pistol and the flamethrower are selectable; the others are locked, unlocked with
        /// one unit of each material code in costs. The ray gun's beam hurts damage x fireRate
        /// (x shotAmount) a second; the overheating laser heats by damage a shot up to maxAmmo
        /// and cools it in reloadSpeed; the charging laser charges for fireRate.
        /// </summary>
        public static Weapons[] All() => new[]
        {
            new Weapons { name = "Pistol", info = "Reliable sidearm.", type = "", selectable = true, damageType = "bullet",
                weapon = Gun("pistol"), bullet = Bullet,
                fireRate = 0.25f, projectileSpeed = 40, shotAmount = 1, recoil = 3, accuracy = 2, damage = 10, maxAmmo = 12, reloadSpeed = 1, reloadScoreMalus = 10 },
            new Weapons { name = "Flamethrower", info = "Short range stream of fire.", type = "ft", selectable = true, damageType = "pyro",
                weapon = Gun("flamethrower"), bullet = Flame,
                fireRate = 0.5f, projectileSpeed = 5, shotAmount = 5, recoil = 0, accuracy = 8, damage = 20, maxAmmo = 30, reloadSpeed = 2, reloadScoreMalus = 20 },
            new Weapons { name = "Rocket launcher", info = "Rockets that blast everything around the hit.", type = "rl", damageType = "pyro",
                weapon = Gun("rocketLauncher"), bullet = Assets.Cached("player.rocket", () => Assets.Rocket("playerRocket", "Player", 40)),
                fireRate = 1.2f, projectileSpeed = 20, shotAmount = 1, recoil = 10, accuracy = 1, damage = 40, maxAmmo = 4, reloadSpeed = 2, reloadScoreMalus = 40,
                costs = new List<string> { "scrap", "circuit" } },
            new Weapons { name = "Grenade launcher", info = "Arcing grenades.", type = "gl", damageType = "pyro",
                weapon = Gun("grenadeLauncher"), bullet = Grenade,
                fireRate = 0.8f, projectileSpeed = 20, shotAmount = 1, recoil = 6, accuracy = 3, damage = 35, maxAmmo = 6, reloadSpeed = 1.8f, reloadScoreMalus = 30,
                costs = new List<string> { "scrap", "battery" } },
            new Weapons { name = "Laser gun", info = "Fast laser bolts.", type = "lg", damageType = "laser",
                weapon = Gun("laserGun"), bullet = Bolt("laserBolt"),
                fireRate = 0.2f, projectileSpeed = 60, shotAmount = 1, recoil = 1, accuracy = 1, damage = 8, maxAmmo = 20, reloadSpeed = 1.2f, reloadScoreMalus = 15,
                costs = new List<string> { "circuit" } },
            new Weapons { name = "Ray gun", info = "A beam that burns while held.", type = "rg", damageType = "laser",
                weapon = Gun("rayGun"), bullet = Ray,
                fireRate = 0.1f, projectileSpeed = 15, shotAmount = 1, recoil = 0.5f, accuracy = 0, damage = 200, maxAmmo = 50, reloadSpeed = 2, reloadScoreMalus = 30,
                costs = new List<string> { "circuit", "battery", "core" } },
            new Weapons { name = "Overheating laser", info = "No reload: fire until it overheats.", type = "ohlg", damageType = "laser",
                weapon = Gun("overheatingLaser"), bullet = Bolt("heatBolt"),
                fireRate = 0.1f, projectileSpeed = 60, shotAmount = 1, recoil = 1, accuracy = 2, damage = 10, maxAmmo = 100, reloadSpeed = 3, reloadScoreMalus = 0,
                costs = new List<string> { "circuit", "battery" } },
            new Weapons { name = "Charging laser", info = "Hold to charge, fires when full.", type = "clg", damageType = "laser",
                weapon = Gun("chargingLaser", true), bullet = Bolt("chargedBolt"),
                fireRate = 1, projectileSpeed = 70, shotAmount = 1, recoil = 8, accuracy = 0, damage = 60, maxAmmo = 10, reloadSpeed = 1, reloadScoreMalus = 0,
                costs = new List<string> { "battery", "core" } },
        };

        /// <summary>The default weapons' bullet (shoot.bullet fires it for every default-type weapon).</summary>
        public static GameObject Bullet => Assets.Cached("player.bullet", () => Assets.Bullet("playerBullet", "Player", 10));

        /// <summary>The flash spawned at the fire point with each bullet or rocket.</summary>
        public static GameObject MuzzleFlash => Assets.Cached("player.muzzleFlash", () =>
        {
            GameObject go = Assets.Prefab("muzzleFlash");
            Make.Sprite(go);
            return go;
        });

        /// <summary>
        /// Active item 3: thrown from the player (granade.position, x mirrored when facing left),
        /// falls and blasts the enemies in dmgRadius when its image touches ground or an enemy.
        /// </summary>
        public static GameObject ImpactGrenade => Assets.Cached("player.impactGrenade", () =>
        {
            GameObject go = Assets.Prefab("impactGrenade");
            go.AddComponent<Rigidbody2D>();
            granade grenade = go.AddComponent<granade>();
            grenade.myGameManager = Assets.gm;
            grenade.explosion = Assets.Explosion;
            grenade.imgObject = Make.Go("img", go.transform);
            Make.Sprite(grenade.imgObject);
            Make.Box(grenade.imgObject, 0.4f, 0.4f, true);
            grenade.imgObject.AddComponent<frontCheck>();
            grenade.dmgRadius = BlastRadius(go, 4);
            return go;
        });

        /// <summary>A weapon prefab: child(0) is the fire point (no children); the charging laser's child(1) is its glow.</summary>
        static GameObject Gun(string name, bool glow = false) => Assets.Cached("player." + name, () =>
        {
            GameObject go = Assets.Prefab(name);
            Make.Sprite(go);
            Make.Go("firePoint", go.transform, 1, 0);
            if (glow) Make.Sprite(Make.Go("chargingGlow", go.transform, 1, 0));
            return go;
        });

        /// <summary>A laser bolt: flown by shootBullet, hurts as a player bullet.</summary>
        static GameObject Bolt(string name) => Assets.Cached("player." + name, () => Assets.Bullet(name, "Player", 10));

        /// <summary>A flame: shootBullet flies it (with a drop), fire burns the first enemy it touches.</summary>
        static GameObject Flame => Assets.Cached("player.flame", () =>
        {
            GameObject go = Assets.Prefab("flame");
            go.tag = "Bullet";
            Make.Sprite(go);
            Make.Box(go, 0.4f, 0.4f, true);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<shootBullet>();
            fire flame = go.AddComponent<fire>();
            flame.myGameManager = Assets.gm;
            flame.shooterTag = "Player";
            return go;
        });

        /// <summary>A grenade: child(0) its image (colliderCheck, rocketHP), then its blast radius.</summary>
        static GameObject Grenade => Assets.Cached("player.grenade", () =>
        {
            GameObject go = Assets.Prefab("grenade");
            go.AddComponent<Rigidbody2D>();
            grenadeProjectile grenade = go.AddComponent<grenadeProjectile>();
            grenade.myGameManager = Assets.gm;
            grenade.explosion = Assets.Explosion;
            grenade.gravity = 20;
            grenade.imgObject = Make.Go("img", go.transform);
            grenade.imgObject.tag = "Rocket";
            Make.Sprite(grenade.imgObject);
            Make.Box(grenade.imgObject, 0.4f, 0.4f, true);
            grenade.imgObject.AddComponent<colliderCheck>();
            grenade.imgObject.AddComponent<rocketHP>();
            grenade.dmgRadius = BlastRadius(go, 3);
            return go;
        });

        static GameObject BlastRadius(GameObject parent, float radius)
        {
            GameObject go = Make.Go("dmgRadius", parent.transform);
            Make.Circle(go, radius, true);
            go.AddComponent<explosionRadius>();
            return go;
        }

        /// <summary>
        /// The ray gun's beam, made once under the fire point. Its root is scaled 1/2.3, so the
        /// line (scaled 46 per unit of range by shoot) is 20 per unit like the enemies' lasers,
        /// and the flare (placed at 2.3 per unit) sits at the beam's end.
        /// </summary>
        static GameObject Ray => Assets.Cached("player.rayLaser", () =>
        {
            GameObject go = Assets.Prefab("rayLaser");
            go.transform.localScale = new Vector3(1 / 2.3f, 1 / 2.3f, 1);
            GameObject line = Make.Go("line", go.transform);
            Make.Sprite(line);
            Make.Box(line, 0.05f, 0.5f, true, 0.025f, 0);
            laserDamage beam = line.AddComponent<laserDamage>();
            beam.shooterTag = "Player";
            Make.Sprite(Make.Go("flare", go.transform));
            return go;
        });
    }
}
