using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The enemy prefabs and the path blocks that hold them. A prefab's origin is the centre of its
    /// body; walkers face -x at scale 1 unless their script turns them the other way (inspector1,
    /// transporter face +x). Probes are sized from the scripts' speeds and the player (1 x 2).
    /// </summary>
    public static class Enemies
    {
        static gameManager gm => Assets.gm;

        /// <summary>A wreck left where a big enemy was destroyed (enemyHP.destroyedObject).</summary>
        public static GameObject Wreck => Assets.Cached("wreck", () =>
        {
            GameObject go = Assets.Prefab("wreck");
            Make.Sprite(go);
            return go;
        });

        /// <summary>An enemy root (see Root) with a solid box, and a Rigidbody2D if it moves.</summary>
        static GameObject Enemy(string name, float width, float height, float health, int score, bool moves = true)
        {
            GameObject go = Root(name, height / 2 + 0.5f, health, score);
            Make.Box(go, width, height);
            if (moves) go.AddComponent<Rigidbody2D>();
            return go;
        }

        /// <summary>
        /// An enemy root without its collider: tag Enemy, sprite, enemyHP (added first, so its Start
        /// sets curHealth before the other scripts read it) with a health icon at iconY, explosions,
        /// and dropLoot with the random material drops.
        /// </summary>
        static GameObject Root(string name, float iconY, float health, int score)
        {
            GameObject go = Assets.Prefab(name);
            go.tag = "Enemy";
            Make.Sprite(go);
            enemyHP hp = Part(go, null);
            hp.health = health;
            hp.score = score;
            hp.healthObject = Make.Go("health", go.transform, 0, iconY);
            Make.Sprite(hp.healthObject);
            dropLoot loot = go.AddComponent<dropLoot>();
            loot.circuitl = loot.circuitm = loot.circuits = LevelObjects.RandomDrop;
            return go;
        }

        /// <summary>An enemyHP on go (which has a SpriteRenderer); with a main enemy, its damage goes to the main one.</summary>
        static enemyHP Part(GameObject go, GameObject main)
        {
            enemyHP hp = go.AddComponent<enemyHP>();
            hp.myGameManager = gm;
            hp.healthIcons = Assets.HealthIcons;
            hp.explosion = Assets.Explosion;
            hp.mainEnemy = main;
            return hp;
        }

        /// <summary>A shield child that takes the hits first (enemyHP.shield).</summary>
        static void Shield(GameObject enemy, float health)
        {
            GameObject go = Make.Go("shield", enemy.transform);
            Make.Sprite(go);
            enemyShield shield = go.AddComponent<enemyShield>();
            shield.myGameManager = gm;
            shield.maxShieldHealth = health;
            shield.refreshTime = 5;
            enemy.GetComponent<enemyHP>().shield = go;
        }

        /// <summary>A fire point at (x, y) and its target point one unit further at angle degrees (0 = +x).</summary>
        static (GameObject fire, GameObject target) Muzzle(Transform parent, float x, float y, float angle, string suffix = "")
        {
            float rad = angle * Mathf.PI / 180;
            return (Make.Go("firePoint" + suffix, parent, x, y), Make.Go("targetPoint" + suffix, parent, x + Mathf.Cos(rad), y + Mathf.Sin(rad)));
        }

        /// <summary>Fire points at (x, y), one per angle, and their target points.</summary>
        static (GameObject[] fire, GameObject[] target) Volley(Transform parent, float x, float y, params float[] angles)
        {
            var fire = new GameObject[angles.Length];
            var target = new GameObject[angles.Length];
            for (int i = 0; i < angles.Length; i++) (fire[i], target[i]) = Muzzle(parent, x, y, angles[i], i.ToString());
            return (fire, target);
        }

        static GameObject Gun(Transform parent, float x, float y, string name = "gun")
        {
            GameObject gun = Make.Go(name, parent, x, y);
            Make.Sprite(gun);
            return gun;
        }

        /// <summary>Walks around the surfaces it stands on: the ledge probe sits at its back foot, so it turns a corner once it has passed it.</summary>
        public static GameObject Crawler1 => Assets.Cached("crawler1", () =>
        {
            GameObject go = Enemy("crawler1", 1, 1, 60, 100);
            crawler1Move crawler = go.AddComponent<crawler1Move>();
            crawler.myGameManager = gm;
            crawler.enemy = go;
            crawler.groundCheck = Make.Probe<groundCheck>("groundCheck", go.transform, 0.4f, -0.6f, 0.2f, 0.2f);
            crawler.frontCheck = Make.Probe<frontCheck>("frontCheck", go.transform, -0.65f, 0, 0.3f, 0.3f);
            return go;
        });

        /// <summary>A flyer in a figure pattern with a gun (pointing down at rotation 0) that aims at a seen player.</summary>
        public static GameObject Drone1 => Assets.Cached("drone1", () =>
        {
            GameObject go = Enemy("drone1", 1.2f, 0.8f, 50, 150);
            drone1 drone = go.AddComponent<drone1>();
            drone.myGameManager = gm;
            drone.bullet = Assets.EnemyBullet;
            drone.gun = Gun(go.transform, 0, -0.2f);
            (drone.firePoint, drone.targetPoint) = Muzzle(drone.gun.transform, 0, -0.6f, -90);
            drone.playerCheck = Make.Probe<playerCheck>("playerCheck", go.transform, 0, -4, 24, 16);
            drone.triggerTop = Make.Probe<frontCheck>("triggerTop", go.transform, 0, 0.55f, 1.2f, 0.3f);
            drone.triggerBottom = Make.Probe<frontCheck>("triggerBottom", go.transform, 0, -0.55f, 1.2f, 0.3f);
            drone.triggerLeft = Make.Probe<frontCheck>("triggerLeft", go.transform, -0.75f, 0, 0.3f, 0.8f);
            drone.triggerRight = Make.Probe<frontCheck>("triggerRight", go.transform, 0.75f, 0, 0.3f, 0.8f);
            return go;
        });

        /// <summary>A hovering gun drone: droneHover1 bobs it, an unarmored rotatingTower1 aims its gun (pointing -x at rotation 0).</summary>
        public static GameObject DroneHover1 => Assets.Cached("droneHover1", () =>
        {
            GameObject go = Enemy("droneHover1", 1, 1, 50, 150);
            droneHover1 hover = go.AddComponent<droneHover1>();
            hover.myGameManager = gm;
            hover.heightLimit = 0.5f;
            rotatingTower1 tower = go.AddComponent<rotatingTower1>();
            tower.myGameManager = gm;
            tower.bullet = Assets.EnemyBullet;
            tower.gun = Gun(go.transform, 0, 0);
            (tower.firePoint, tower.targetPoint) = Muzzle(tower.gun.transform, -0.7f, 0, 180);
            tower.playerCheck = Make.Probe<colliderCheck>("playerCheck", go.transform, 0, -2, 24, 12);
            return go;
        });

        /// <summary>A walker that speeds up when it sees the player ahead or is hit; pushes on contact.</summary>
        public static GameObject Harvester1 => Assets.Cached("harvester1", () =>
        {
            GameObject go = Enemy("harvester1", 2, 1.2f, 120, 150);
            harvester1Move harvester = go.AddComponent<harvester1Move>();
            harvester.myGameManager = gm;
            harvester.enemy = go;
            harvester.groundCheck = Make.Probe<groundCheck>("groundCheck", go.transform, -1.15f, -0.65f, 0.3f, 0.3f);
            harvester.frontCheck = Make.Probe<frontCheck>("frontCheck", go.transform, -1.15f, 0.1f, 0.3f, 0.6f);
            harvester.playerCheck = Make.Probe<playerCheck>("playerCheck", go.transform, -6, 0.5f, 10, 3);
            return go;
        });

        /// <summary>A squat turret firing a fan of five bullets over its top.</summary>
        public static GameObject Hog1 => Assets.Cached("hog1", () =>
        {
            GameObject go = Enemy("hog1", 1.6f, 1, 100, 150, false);
            hog1shoot hog = go.AddComponent<hog1shoot>();
            hog.myGameManager = gm;
            hog.bullet = Assets.EnemyBullet;
            (hog.firePoints, hog.targetPoints) = Volley(go.transform, 0, 0.3f, 10, 50, 90, 130, 170);
            return go;
        });

        /// <summary>
        /// A fast flyer at head height: it brakes when its far probe meets a wall, an enemy or the
        /// player, turns at its near probe, and fires ahead at a player it sees in front.
        /// </summary>
        public static GameObject Hornet1 => Assets.Cached("hornet1", () =>
        {
            GameObject go = Enemy("hornet1", 1.2f, 0.6f, 40, 150);
            hornet1 hornet = go.AddComponent<hornet1>();
            hornet.myGameManager = gm;
            hornet.enemy = go;
            hornet.bullet = Assets.EnemyBullet;
            (hornet.firePoint, hornet.targetPoint) = Muzzle(go.transform, -0.7f, 0, 180);
            hornet.frontCheck = Make.Probe<frontCheck>("frontCheck", go.transform, -6, 0, 2, 0.6f);
            hornet.closeFrontCheck = Make.Probe<frontCheck>("closeFrontCheck", go.transform, -0.8f, 0, 0.4f, 0.6f);
            hornet.playerCheck = Make.Probe<playerCheck>("playerCheck", go.transform, -7, 0, 14, 1.6f);
            return go;
        });

        /// <summary>
        /// A walker (facing +x) that falls until its fallCheck holds, roams, and chases and shoots a
        /// seen player. The probe reaches one 0.4 fall step below its feet, so it lands at most that
        /// high; place it 0.4 above the ground (it falls once before the probe reports).
        /// </summary>
        public static GameObject Inspector1 => Assets.Cached("inspector1", () =>
        {
            GameObject go = Enemy("inspector1", 1, 1.5f, 80, 200);
            inspector1 inspector = go.AddComponent<inspector1>();
            inspector.myGameManager = gm;
            inspector.bullet = Assets.EnemyBullet;
            inspector.fallCheck = Make.Probe<colliderCheck>("fallCheck", go.transform, 0, -0.95f, 0.8f, 0.4f);
            inspector.groundCheck = Make.Probe<groundCheck>("groundCheck", go.transform, 0.65f, -0.85f, 0.3f, 0.3f);
            inspector.frontCheck = Make.Probe<frontCheck>("frontCheck", go.transform, 0.65f, 0.1f, 0.3f, 1);
            inspector.playerCheck = Make.Probe<playerCheck>("playerCheck", go.transform, 0, 0.5f, 24, 6);
            (inspector.firePoint, inspector.targetPoint) = Muzzle(go.transform, 0.6f, 0.3f, 0);
            return go;
        });

        /// <summary>A bobbing lantern whose two guns (pointing down at rotation 0) sweep the half below it.</summary>
        public static GameObject Lantern1 => Assets.Cached("lantern1", () =>
        {
            GameObject go = Enemy("lantern1", 0.8f, 1.2f, 60, 150);
            lantern1 lantern = go.AddComponent<lantern1>();
            lantern.myGameManager = gm;
            lantern.bullet = Assets.EnemyBullet;
            lantern.gun1 = Gun(go.transform, 0, -0.4f, "gun1");
            lantern.gun2 = Gun(go.transform, 0, -0.4f, "gun2");
            (lantern.firePoint1, lantern.targetPoint1) = Muzzle(lantern.gun1.transform, 0, -0.5f, -90, "1");
            (lantern.firePoint2, lantern.targetPoint2) = Muzzle(lantern.gun2.transform, 0, -0.5f, -90, "2");
            lantern.triggerTop = Make.Probe<frontCheck>("triggerTop", go.transform, 0, 0.75f, 0.8f, 0.3f);
            lantern.triggerBottom = Make.Probe<frontCheck>("triggerBottom", go.transform, 0, -0.75f, 0.8f, 0.3f);
            return go;
        });

        /// <summary>
        /// A trebuchet whose arm (a part: its damage goes to the base) throws a laser up while a
        /// second laser comes down from the target that trails the player's x 15 units above it.
        /// </summary>
        public static GameObject LaserTrebuchet1 => Assets.Cached("laserTrebuchet1", () =>
        {
            GameObject go = Enemy("laserTrebuchet1", 2, 1.5f, 200, 300, false);
            laserTrebuchet1 trebuchet = go.AddComponent<laserTrebuchet1>();
            trebuchet.myGameManager = gm;
            GameObject arm = Gun(go.transform, 0, 0.75f, "arm");
            arm.tag = "Enemy";
            Make.Box(arm, 0.4f, 2, false, 0, 1);
            Part(arm, go);
            go.GetComponent<enemyHP>().childEnemies = new[] { arm };
            trebuchet.arm = arm;
            trebuchet.laserArm = Assets.Laser(arm.transform, 0, 2).gameObject;
            trebuchet.laserArm.transform.localRotation = Quaternion.Euler(0, 0, 90);
            trebuchet.playerTrigger = Make.Probe<colliderCheck>("playerTrigger", go.transform, 0, 5, 40, 14);
            trebuchet.playerTarget = Make.Go("playerTarget", go.transform, 0, 15);
            trebuchet.laserTarget = Assets.Laser(trebuchet.playerTarget.transform, 0, 0).gameObject;
            trebuchet.laserTarget.transform.localRotation = Quaternion.Euler(0, 0, -90);
            return go;
        });

        /// <summary>A mine (mine1) that falls to the ground and explodes near the player.</summary>
        public static GameObject Mine1 => Assets.Cached("mine1", () =>
        {
            GameObject go = Enemy("mine1", 0.6f, 0.4f, 20, 50);
            mine1 mine = go.AddComponent<mine1>();
            mine.myGameManager = gm;
            mine.enemy = go;
            mine.explosion = Assets.Explosion;
            mine.damage = 20;
            mine.playerTrigger = Make.Probe<colliderCheck>("playerTrigger", go.transform, 0, 0.3f, 2, 1);
            mine.heightTrigger = Make.Probe<colliderCheck>("heightTrigger", go.transform, 0, 2.5f, 1.5f, 4);
            mine.heightTrigger.SetActive(false);
            mine.dmgRadius = Make.Go("dmgRadius", go.transform);
            Make.Circle(mine.dmgRadius, 3, true);
            mine.dmgRadius.AddComponent<explosionRadius>();
            return go;
        });

        /// <summary>A harmless critter patrolling along x, turning at walls and enemies, waiting while the player is in front.</summary>
        public static GameObject Neutral1 => Assets.Cached("neutral1", () =>
        {
            GameObject go = Enemy("neutral1", 1, 0.8f, 30, 50);
            neutralMove neutral = go.AddComponent<neutralMove>();
            neutral.myGameManager = gm;
            neutral.orientation = true;
            neutral.frontCheck1 = Make.Probe<frontCheck>("frontCheck1", go.transform, -0.65f, 0.1f, 0.3f, 0.4f);
            neutral.frontCheck2 = Make.Probe<frontCheck>("frontCheck2", go.transform, 0.65f, 0.1f, 0.3f, 0.4f);
            return go;
        });

        /// <summary>A walker firing four quills over its back; pushes on contact.</summary>
        public static GameObject Porcupine1 => Assets.Cached("porcupine1", () =>
        {
            GameObject go = Enemy("porcupine1", 1.4f, 1, 100, 150);
            porcupine1 porcupine = go.AddComponent<porcupine1>();
            porcupine.myGameManager = gm;
            porcupine.enemy = go;
            porcupine.bullet = Assets.EnemyBullet;
            porcupine.groundCheck = Make.Probe<groundCheck>("groundCheck", go.transform, -0.85f, -0.55f, 0.3f, 0.3f);
            porcupine.frontCheck = Make.Probe<frontCheck>("frontCheck", go.transform, -0.85f, 0.1f, 0.3f, 0.6f);
            porcupine.playerCheck = Make.Probe<playerCheck>("playerCheck", go.transform, -4, 0.5f, 8, 3);
            (porcupine.firePoints, porcupine.targetPoints) = Volley(go.transform, 0, 0.4f, 10, 60, 120, 170);
            return go;
        });

        /// <summary>A shielded rocket silo firing salvos of four homing rockets at a player within 50.</summary>
        public static GameObject RocketBaseSilo1 => Assets.Cached("rocketBaseSilo1", () =>
        {
            GameObject go = Enemy("rocketBaseSilo1", 2, 2, 150, 250, false);
            rocketBaseSilo1 silo = go.AddComponent<rocketBaseSilo1>();
            silo.myGameManager = gm;
            silo.silo = true;
            silo.siloRocketsAmount = 4;
            silo.rocket = Assets.EnemyRocket;
            silo.rocketSpawn = Make.Go("rocketSpawn", go.transform, -0.35f, 1.3f);
            Shield(go, 60);
            return go;
        });

        /// <summary>
        /// An armored tower: closed, its armor (tag and layer Ground) is solid ground and its body
        /// cannot be hit; open, its gun (pointing -x at rotation 0) aims and fires.
        /// </summary>
        public static GameObject RotatingTower1 => Assets.Cached("rotatingTower1", () =>
        {
            GameObject go = Root("rotatingTower1", 1.25f, 120, 200);
            go.GetComponent<enemyHP>().destroyedObject = Wreck;
            PolygonCollider2D body = go.AddComponent<PolygonCollider2D>();
            body.points = new[] { new Vector2(-0.6f, -0.75f), new Vector2(0.6f, -0.75f), new Vector2(0.6f, 0.75f), new Vector2(-0.6f, 0.75f) };
            body.enabled = false;
            GameObject armor = Make.Go("armor", go.transform);
            armor.tag = "Ground";
            armor.layer = Make.GroundLayer;
            Make.Sprite(armor);
            PolygonCollider2D shell = armor.AddComponent<PolygonCollider2D>();
            shell.points = body.points;
            rotatingTower1 tower = go.AddComponent<rotatingTower1>();
            tower.myGameManager = gm;
            tower.bArmored = true;
            tower.animator = go.AddComponent<Animator>();
            tower.enemyCollider = body;
            tower.groundCollider = shell;
            tower.bullet = Assets.EnemyBullet;
            tower.gun = Gun(go.transform, 0.6f, 0);
            (tower.firePoint, tower.targetPoint) = Muzzle(tower.gun.transform, -0.8f, 0, 180);
            tower.playerCheck = Make.Probe<colliderCheck>("playerCheck", go.transform, -9, 2, 18, 8);
            return go;
        });

        /// <summary>A shielded walker patrolling along x, stopping for a player in front, with a six-shot volley.</summary>
        public static GameObject Strider1 => Assets.Cached("strider1", () =>
        {
            GameObject go = Enemy("strider1", 1.5f, 2, 150, 200);
            strider1 strider = go.AddComponent<strider1>();
            strider.myGameManager = gm;
            strider.enemy = go;
            strider.orientation = true;
            strider.bullet = Assets.EnemyBullet;
            strider.frontCheck1 = Make.Probe<frontCheck>("frontCheck1", go.transform, -0.9f, 0.2f, 0.3f, 1.2f);
            strider.frontCheck2 = Make.Probe<frontCheck>("frontCheck2", go.transform, 0.9f, 0.2f, 0.3f, 1.2f);
            (strider.firePoints, strider.targetPoints) = Volley(go.transform, 0, 0.2f, 0, 30, 60, 120, 150, 180);
            Shield(go, 50);
            return go;
        });

        /// <summary>A laser tower whose beam runs along -x at 0.2 above its centre until ground.</summary>
        public static GameObject Tower1Laser => Assets.Cached("tower1laser", () =>
        {
            GameObject go = Enemy("tower1laser", 1, 2, 120, 200, false);
            go.GetComponent<enemyHP>().destroyedObject = Wreck;
            tower1laser tower = go.AddComponent<tower1laser>();
            tower.myGameManager = gm;
            tower.laser = Assets.Laser(go.transform, -0.6f, 0.2f).gameObject;
            tower.laser.transform.localRotation = Quaternion.Euler(0, 0, 180);
            return go;
        });

        /// <summary>A turret firing one straight shot along -x every 2.5 s.</summary>
        public static GameObject Tower1Shoot => Assets.Cached("tower1shoot", () =>
        {
            GameObject go = Enemy("tower1shoot", 1, 1.5f, 80, 100, false);
            tower1shoot tower = go.AddComponent<tower1shoot>();
            tower.myGameManager = gm;
            tower.bullet = Assets.EnemyBullet;
            (tower.firePoint, tower.targetPoint) = Muzzle(go.transform, -0.6f, 0.25f, 180);
            return go;
        });

        /// <summary>
        /// A hanging turret whose gun (pointing +x at rotation 0) aims into the quarter below and to
        /// the right, which its playerCheck covers (the aim formula gives 0 to -90 degrees); mirror
        /// it with localScale x -1 to cover the left.
        /// </summary>
        public static GameObject Tower2Shoot => Assets.Cached("tower2shoot", () =>
        {
            GameObject go = Enemy("tower2shoot", 1, 1, 80, 150, false);
            tower2shoot tower = go.AddComponent<tower2shoot>();
            tower.myGameManager = gm;
            tower.enemy = go;
            tower.bullet = Assets.EnemyBullet;
            tower.gun = Gun(go.transform, 0, 0);
            (tower.firePoint, tower.targetPoint) = Muzzle(tower.gun.transform, 0.6f, 0, 0);
            tower.playerCheck = Make.Probe<playerCheck>("playerCheck", go.transform, 7, -4, 14, 10);
            return go;
        });

        /// <summary>The burst turret: the same quarter aim as tower2shoot.</summary>
        public static GameObject Tower3Shoot => Assets.Cached("tower3shoot", () =>
        {
            GameObject go = Enemy("tower3shoot", 1, 1, 100, 200, false);
            tower3shoot tower = go.AddComponent<tower3shoot>();
            tower.myGameManager = gm;
            tower.bullet = Assets.EnemyBullet;
            tower.gun = Gun(go.transform, 0, 0);
            (tower.firePoint, tower.targetPoint) = Muzzle(tower.gun.transform, 0.6f, 0, 0);
            tower.playerCheck = Make.Probe<playerCheck>("playerCheck", go.transform, 7, -4, 14, 10);
            return go;
        });

        /// <summary>
        /// A walker (facing +x) that turns at ledges (its ground probe leaves the ground), walls and
        /// enemies (its body probe, kept above the floor); pushes a player its body probe holds.
        /// </summary>
        public static GameObject Transporter => Assets.Cached("transporter", () =>
        {
            GameObject go = Enemy("transporter", 2, 1.5f, 150, 200);
            go.GetComponent<enemyHP>().destroyedObject = Wreck;
            transporter truck = go.AddComponent<transporter>();
            truck.myGameManager = gm;
            truck.bodyCollider = Make.Probe<colliderCheck>("bodyCollider", go.transform, 0, 0.2f, 2.6f, 1);
            truck.groundCollider = Make.Probe<colliderCheck>("groundCollider", go.transform, 1.15f, -0.8f, 0.3f, 0.3f);
            return go;
        });

        /// <summary>A saucer hovering 5 to 10 above the ground that follows a player below and fires its laser down.</summary>
        public static GameObject Ufo1 => Assets.Cached("ufo1", () =>
        {
            GameObject go = Enemy("ufo1", 2, 0.8f, 100, 250);
            ufo1 ufo = go.AddComponent<ufo1>();
            ufo.myGameManager = gm;
            ufo.laser = Assets.Laser(go.transform, 0, -0.5f).gameObject;
            ufo.laser.transform.localRotation = Quaternion.Euler(0, 0, -90);
            ufo.triggerLeft = Make.Probe<colliderCheck>("triggerLeft", go.transform, -1.2f, 0, 0.4f, 0.6f);
            ufo.triggerRight = Make.Probe<colliderCheck>("triggerRight", go.transform, 1.2f, 0, 0.4f, 0.6f);
            ufo.triggerTop = Make.Probe<colliderCheck>("triggerTop", go.transform, 0, 0.55f, 1.6f, 0.3f);
            ufo.triggerBot = Make.Probe<colliderCheck>("triggerBot", go.transform, 0, -0.55f, 1.6f, 0.3f);
            ufo.playerTrigger = Make.Probe<colliderCheck>("playerTrigger", go.transform, 0, -6, 16, 14);
            return go;
        });

        /// <summary>A spinning gun with two opposite muzzles.</summary>
        public static GameObject Windmill1 => Assets.Cached("windmill1", () =>
        {
            GameObject go = Enemy("windmill1", 1, 1, 100, 150, false);
            windmill1 windmill = go.AddComponent<windmill1>();
            windmill.myGameManager = gm;
            windmill.bullet = Assets.EnemyBullet;
            windmill.gun = Gun(go.transform, 0, 0);
            (windmill.firePoint1, windmill.targetPoint1) = Muzzle(windmill.gun.transform, 1, 0, 0, "1");
            (windmill.firePoint2, windmill.targetPoint2) = Muzzle(windmill.gun.transform, -1, 0, 180, "2");
            return go;
        });

        /// <summary>A falling crate that stops on ground, enemies or the player; it always drops a material.</summary>
        public static GameObject Crate1 => Assets.Cached("crate1", () =>
        {
            GameObject go = Enemy("crate1", 1, 1, 30, 20);
            go.GetComponent<dropLoot>().core = LevelObjects.RandomDrop;
            crate1 crate = go.AddComponent<crate1>();
            crate.myGameManager = gm;
            crate.triggerBottom = Make.Probe<colliderCheck>("triggerBottom", go.transform, 0, -0.55f, 0.8f, 0.2f);
            return go;
        });

        /// <summary>
        /// A drop pod that lands and releases spawnEnemy half a unit above its centre (one prefab per
        /// spawnEnemy and flyingEnemy). spawnEnemy should find its own footing: Inspector1 falls to
        /// the ground; a flyer (flyingEnemy) is lifted while the pod stands.
        /// </summary>
        public static GameObject Capsule1(GameObject spawnEnemy, bool flyingEnemy = false) => Assets.Cached("capsule1:" + spawnEnemy.name + flyingEnemy, () =>
        {
            GameObject go = Enemy("capsule1", 1.5f, 2, 100, 0);
            enemyHP hp = go.GetComponent<enemyHP>();
            hp.bIndestructable = true;
            capsule1 capsule = go.AddComponent<capsule1>();
            capsule.myGameManager = gm;
            capsule.spawnEnemy = spawnEnemy;
            capsule.flyingEnemy = flyingEnemy;
            capsule.enemy = go;
            capsule.health = hp.healthObject;
            capsule.animator = go.AddComponent<Animator>();
            // The fall probe reaches 0.7 below the pod, more than one 0.6 fall step, so the pod
            // stops above the ground without touching it; the side probes reach a unit below, so
            // they hold the player before the pod's body touches it.
            capsule.fallCheck = Make.Probe<colliderCheck>("fallCheck", go.transform, 0, -1.35f, 1.2f, 0.7f);
            capsule.leftCheck = Make.Probe<fallCheck>("leftCheck", go.transform, -0.45f, -0.6f, 0.7f, 2.8f);
            capsule.rightCheck = Make.Probe<fallCheck>("rightCheck", go.transform, 0.45f, -0.6f, 0.7f, 2.8f);
            capsule.spawnCheck = Make.Probe<colliderCheck>("spawnCheck", go.transform, 0, 0.5f, 1, 1.5f);
            return go;
        });

        /// <summary>
        /// The path blocks: walkers between low walls, turrets, flyers between walls, and the
        /// heavy ones under an enemySpawner. Each block is 60 wide and ends at height 0.
        /// </summary>
        public static List<Blocks> PathBlocks() => new List<Blocks>
        {
            Make.Block(WalkerBlock(), 60, 0),
            Make.Block(TurretBlock(), 60, 0),
            Make.Block(FlyerBlock(), 60, 0),
            Make.Block(HeavyBlock(), 60, 0),
        };

        /// <summary>A wall (tag and layer Ground) of width 1 with its left side at x, standing from bottom to top.</summary>
        static void Wall(Transform block, float x, float bottom, float top) => Make.Ground(block, x, top, 1, top - bottom);

        static GameObject WalkerBlock()
        {
            GameObject block = Make.FlatBlock("enemiesWalkers", 60);
            Transform t = block.transform;
            Wall(t, 1, 0, 1.5f);
            Wall(t, 58, 0, 1.5f);
            Make.Place(Harvester1, t, 14, 0.6f);
            Make.Place(Porcupine1, t, 24, 0.5f);
            Make.Ground(t, 28, 5, 8, 1);
            Make.Place(Crawler1, t, 33, 5.5f);
            Make.Place(Crate1, t, 40, 0.7f);
            Make.Place(Crate1, t, 40, 1.9f);
            Make.Place(Transporter, t, 46, 0.75f);
            Make.Place(Neutral1, t, 53, 0.4f);
            return block;
        }

        static GameObject TurretBlock()
        {
            GameObject block = Make.FlatBlock("enemiesTurrets", 60);
            Transform t = block.transform;
            Make.Place(Windmill1, t, 6, 5);
            Make.Place(Tower1Shoot, t, 12, 0.75f);
            Make.Place(Tower1Laser, t, 22, 1);
            Make.Place(RotatingTower1, t, 32, 0.75f);
            Make.Place(Hog1, t, 40, 0.5f);
            Make.Ground(t, 46, 8, 10, 1);
            Make.Place(Tower2Shoot, t, 47, 6.5f);
            Make.Place(Tower3Shoot, t, 55, 6.5f).transform.localScale = new Vector3(-1, 1, 1);
            return block;
        }

        static GameObject FlyerBlock()
        {
            GameObject block = Make.FlatBlock("enemiesFlyers", 60);
            Transform t = block.transform;
            Wall(t, 1, 0, 2);
            Wall(t, 58, 0, 2);
            Make.Place(Drone1, t, 12, 6);
            Make.Place(DroneHover1, t, 20, 4);
            Make.Place(Mine1, t, 26, 6);
            Make.Place(Hornet1, t, 30, 1.4f);
            Make.Place(Mine1, t, 36, 0.2f);
            Make.Place(Lantern1, t, 40, 8);
            Make.Place(Ufo1, t, 48, 8);
            return block;
        }

        /// <summary>The heavy block: its enemySpawner brings back the killed ones once the player has left it.</summary>
        static GameObject HeavyBlock()
        {
            GameObject block = Make.FlatBlock("enemiesHeavy", 60);
            Transform t = block.transform;
            Wall(t, 30, 0, 1.5f);
            Wall(t, 44, 0, 1.5f);
            var enemies = new[]
            {
                Make.Place(LaserTrebuchet1, t, 12, 0.75f),
                Make.Place(Inspector1, t, 24, 1.15f),
                Make.Place(Strider1, t, 37, 1),
                Make.Place(RocketBaseSilo1, t, 52, 1),
            };
            Make.Place(Capsule1(Inspector1), t, 48, 20);
            Make.Place(Crate1, t, 57, 0.7f);
            GameObject spawner = Make.Go("enemySpawner", t, 30, 6);
            Make.Box(spawner, 60, 12, true);
            spawner.AddComponent<colliderCheck>();
            spawner.AddComponent<enemySpawner>().enemies = enemies;
            return block;
        }
    }
}
