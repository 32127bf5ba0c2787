using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The project's assets, which Unity keeps as files: the one gameManager asset with its inspector
    /// values, and the prefabs, kept under an inactive holder that survives scene loads so that no
    /// prefab ever wakes. Made anew by Game.Boot.
    /// </summary>
    public static class Assets
    {
        public static gameManager gm;

        /// <summary>The materials (matsList entries): name, code, cost, drop chance.</summary>
        public static readonly (string name, string code, int cost, int dropChance)[] Materials =
        {
            ("Scrap", "scrap", 50, 10),
            ("Circuit", "circuit", 150, 5),
            ("Battery", "battery", 300, 3),
            ("Core", "core", 1000, 0),
        };
        static Transform holder;
        static readonly Dictionary<string, object> cache = new Dictionary<string, object>();

        internal static void Create()
        {
            cache.Clear();
            var root = new GameObject("Prefabs");
            root.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(root);
            holder = root.transform;
            gm = ScriptableObject.CreateInstance<gameManager>();
            gm.yellow = new Color(1f, 0.8f, 0.2f, 1f);
            gm.green = new Color(0.3f, 1f, 0.4f, 1f);
            gm.gameVersion = "v1.0";
            gm.weatherThemes = new[] { "blue", "violet", "green", "night", "sunset", "sunrise", "cheering", "rainy", "cloudy" };
            gm.highScores = new List<Highscores>();
            for (int i = 0; i < 10; i++) gm.highScores.Add(new Highscores { name = "---", score = 0 });
            gm.musicVolume = 0.5f;
            gm.soundVolume = 0.5f;
            gm.FOV = 15;
            gm.UIColor = 0;
            gm.Screen = 1;
            gm.AimMode = 0;
            gm.JumpMode = 0;
        }

        internal static void Destroy()
        {
            if (holder) UnityEngine.Object.Destroy(holder.gameObject);
        }

        /// <summary>A new prefab root under the holder.</summary>
        public static GameObject Prefab(string name) => Make.Go(name, holder);

        /// <summary>Made once per boot, then shared, as an asset file would be.</summary>
        public static T Cached<T>(string key, Func<T> make)
        {
            if (!cache.TryGetValue(key, out object value))
            {
                value = make();
                cache[key] = value;
            }
            return (T)value;
        }

        /// <summary>enemyHP's four blank health icons (above 50 %, to 50 %, to 25 %, to 10 %).</summary>
        public static Sprite[] HealthIcons => Cached("healthIcons", () => new[] { Make.BlankSprite("health100"), Make.BlankSprite("health50"), Make.BlankSprite("health25"), Make.BlankSprite("health10") });

        /// <summary>A blast: a blank sprite (the animation is art).</summary>
        public static GameObject Explosion => Cached("explosion", () =>
        {
            GameObject go = Prefab("explosion");
            Make.Sprite(go);
            return go;
        });

        /// <summary>An enemy's bullet: shootBullet flies it, bullet hurts the player once.</summary>
        public static GameObject EnemyBullet => Cached("enemyBullet", () => Bullet("enemyBullet", "Enemy", 10));

        /// <summary>A bullet prefab of either side; player bullets are tagged "Bullet".</summary>
        public static GameObject Bullet(string name, string shooterTag, float damage)
        {
            GameObject go = Prefab(name);
            if (shooterTag == "Player") go.tag = "Bullet";
            Make.Sprite(go);
            Make.Box(go, 0.3f, 0.3f, true);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<shootBullet>();
            bullet shot = go.AddComponent<bullet>();
            shot.myGameManager = gm;
            shot.damage = damage;
            shot.shooterTag = shooterTag;
            shot.explosion = Explosion;
            return go;
        }

        /// <summary>An enemy's rocket: homing or straight, shot down through rocketHP.</summary>
        public static GameObject EnemyRocket => Cached("enemyRocket", () => Rocket("enemyRocket", "Enemy", 15));

        public static GameObject Rocket(string name, string shooterTag, float damage)
        {
            GameObject go = Prefab(name);
            go.AddComponent<Rigidbody2D>();
            rocket flight = go.AddComponent<rocket>();
            flight.shooterTag = shooterTag;
            flight.damage = damage;
            flight.myGameManager = gm;
            flight.explosion = Explosion;
            GameObject img = Make.Go("img", go.transform);
            img.tag = shooterTag == "Player" ? "Rocket" : "Enemy";
            Make.Sprite(img);
            Make.Box(img, 0.8f, 0.3f, true);
            img.AddComponent<colliderCheck>();
            img.AddComponent<rocketHP>();
            GameObject radius = Make.Go("dmgRadius", go.transform);
            Make.Circle(radius, 3, true);
            radius.AddComponent<explosionRadius>();
            flight.imgObject = img;
            flight.dmgRadius = radius;
            return go;
        }

        /// <summary>
        /// An enemy laser at (x, y) of parent, shooting along its transform.right: a charge line,
        /// the beam (a trigger with laserDamage, scaled 20 per unit of length by laser) and the
        /// contact flare, all hidden until laser shows them.
        /// </summary>
        public static laser Laser(Transform parent, float x, float y, float damage = 10)
        {
            GameObject go = Make.Go("laser", parent, x, y);
            laser beamer = go.AddComponent<laser>();
            beamer.myGameManager = gm;
            beamer.laserCharge = Make.Go("laserCharge", go.transform);
            Make.Sprite(beamer.laserCharge);
            beamer.laserBeam = Make.Go("laserBeam", go.transform);
            Make.Sprite(beamer.laserBeam);
            Make.Box(beamer.laserBeam, 0.05f, 0.5f, true, 0.025f, 0);
            beamer.laserBeam.AddComponent<laserDamage>().damage = damage;
            beamer.laserContact = Make.Go("laserContact", go.transform);
            Make.Sprite(beamer.laserContact);
            beamer.laserCharge.SetActive(false);
            beamer.laserBeam.SetActive(false);
            beamer.laserContact.SetActive(false);
            return beamer;
        }
    }
}
