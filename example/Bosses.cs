using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The boss prefabs, each in a boss block with its arena: ground, the entry gate (open, closed
    /// behind the player) and the exit gate (closed), walls above them, a ceiling where the boss
    /// needs one, and the boss container trigger (colliderCheck) over the inside. The gates open
    /// when the boss dies: acu1 and stars1 open them, the others' gates wait for their enemy.
    /// </summary>
    public static class Bosses
    {
        const float GateHeight = 6;
        const float AcuWidth = 110, HivemindWidth = 40, PaladinWidth = 40, QueenWidth = 40, RailblazerWidth = 40, ShoverWidth = 50, StarWidth = 40, StarsWidth = 50;

        public static List<Blocks> BossBlocks() => new List<Blocks>
        {
            Make.Block(Acu1Block, AcuWidth, 0),
            Make.Block(Hivemind1Block, HivemindWidth, 0),
            Make.Block(Paladin1Block, PaladinWidth, 0),
            Make.Block(Queen1Block, QueenWidth, 0),
            Make.Block(Railblazer1Block, RailblazerWidth, 0),
            Make.Block(Shover1Block, ShoverWidth, 0),
            Make.Block(Star1Block, StarWidth, 0),
            Make.Block(Stars1Block, StarsWidth, 0),
        };

        /// <summary>
        /// "Control Uplink": acu1 at x 15 raises its three towers 40 apart; two laser targets 22 up
        /// carry downward lasers; no ceiling, as rockets, spheres and the battleship come from 30 above
        /// the player.
        /// </summary>
        public static GameObject Acu1Block => Assets.Cached("bosses.acu1", () =>
        {
            Arena arena = new Arena("bossAcu1", AcuWidth, 25, false);
            GameObject go = Make.Go("acu1", arena.Block, 15, 0.5f);
            Make.Sprite(go);
            acu1 acu = go.AddComponent<acu1>();
            acu.myGameManager = Assets.gm;
            acu.towers = new[] { AcuTower("acuTower1Laser", true, false, false), AcuTower("acuTower1Rockets", false, true, false), AcuTower("acuTower1Spheres", false, false, true) };
            acu.playerTrigger = arena.Container;
            acu.gate1 = arena.Entry.gameObject;
            acu.gate2 = arena.Exit.gameObject;
            acu.laserTarget1 = Make.Go("laserTarget1", arena.Block, 35, 22);
            acu.laser1 = DownLaser(acu.laserTarget1.transform, 0).gameObject;
            acu.laserTarget2 = Make.Go("laserTarget2", arena.Block, 75, 22);
            acu.laser2 = DownLaser(acu.laserTarget2.transform, 0).gameObject;
            acu.sphere = AcuSphere;
            acu.rocketM = Assets.EnemyRocket;
            acu.rocketL = RocketL;
            acu.battleship = Battleship;
            return arena.Block.gameObject;
        });

        /// <summary>"Hive Mind" at x 30 with its three gun towers under the ceiling, which it destroys as its health falls.</summary>
        public static GameObject Hivemind1Block => Assets.Cached("bosses.hivemind1", () =>
        {
            Arena arena = new Arena("bossHivemind1", HivemindWidth, 14, true);
            GameObject go = Boss("hivemind1", arena, 30, 3, 4, 6, 1500, false);
            hivemind1 mind = go.AddComponent<hivemind1>();
            mind.myGameManager = Assets.gm;
            mind.bossContainer = arena.Container;
            mind.explosion = Assets.Explosion;
            for (int i = 0; i < 3; i++)
            {
                GameObject tower = Make.Go("tower" + (i + 1), arena.Block, 8 + 8 * i, 13);
                GunTower(tower, 12, 13).active = true;
                mind.towers[i] = tower;
            }
            return arena.Block.gameObject;
        });

        /// <summary>"Paladin" standing at x 30, facing left: gun, front probe and ledge probe on its left.</summary>
        public static GameObject Paladin1Block => Assets.Cached("bosses.paladin1", () =>
        {
            Arena arena = new Arena("bossPaladin1", PaladinWidth, 12, true);
            GameObject go = Boss("paladin1", arena, 30, 1.55f, 2, 3, 900, true);
            paladin1 paladin = go.AddComponent<paladin1>();
            paladin.myGameManager = Assets.gm;
            paladin.bossContainer = arena.Container;
            paladin.paladin = go;
            paladin.paladin2 = Make.BlankSprite("paladin2");
            paladin.gun = Make.Go("gun", go.transform, 0, 0.5f);
            Make.Sprite(paladin.gun);
            paladin.firePoint = Make.Go("firePoint", paladin.gun.transform, -1, 0);
            paladin.targetPoint = Make.Go("targetPoint", paladin.gun.transform, -2, 0);
            paladin.bullet = Assets.EnemyBullet;
            paladin.frontCheck = Make.Probe<frontCheck>("frontCheck", go.transform, -1.25f, 0, 0.5f, 2.5f);
            paladin.groundCheck = Make.Probe<groundCheck>("groundCheck", go.transform, -1.25f, -1.55f, 0.5f, 0.3f);
            return arena.Block.gameObject;
        });

        /// <summary>"Queen" hovering 10 up between the walls, a cannon under each side and the spawn point of its children.</summary>
        public static GameObject Queen1Block => Assets.Cached("bosses.queen1", () =>
        {
            Arena arena = new Arena("bossQueen1", QueenWidth, 16, true);
            GameObject go = Boss("queen1", arena, 20, 10, 4, 2, 1000, true);
            queen1 queen = go.AddComponent<queen1>();
            queen.myGameManager = Assets.gm;
            queen.bossContainer = arena.Container;
            queen.queen = go;
            queen.bullet = Assets.EnemyBullet;
            queen.gunLeft = Make.Go("gunLeft", go.transform, -1.5f, -1);
            queen.gunRight = Make.Go("gunRight", go.transform, 1.5f, -1);
            GameObject[] guns = { queen.gunLeft, queen.gunRight };
            for (int i = 0; i < 2; i++)
            {
                Make.Sprite(guns[i]);
                queen.firePoints[i] = Make.Go("firePoint", guns[i].transform, 0, -0.8f);
                queen.targetPoints[i] = Make.Go("targetPoint", guns[i].transform, 0, -2);
            }
            queen.spawn = Make.Go("spawn", go.transform, 0, -2);
            queen.queenchild = QueenChild;
            return arena.Block.gameObject;
        });

        /// <summary>"Railblazer" riding 9 up between the walls: a gun with a downward laser, a rocket spawn on top, wall probes on both sides.</summary>
        public static GameObject Railblazer1Block => Assets.Cached("bosses.railblazer1", () =>
        {
            Arena arena = new Arena("bossRailblazer1", RailblazerWidth, 18, true);
            GameObject go = Boss("railblazer1", arena, 20, 9, 3, 2, 1000, true);
            railblazer1 rail = go.AddComponent<railblazer1>();
            rail.myGameManager = Assets.gm;
            rail.bossContainer = arena.Container;
            rail.railblazer = go;
            rail.gun = Make.Go("gun", go.transform, 0, -1);
            Make.Sprite(rail.gun);
            rail.firePoint = Make.Go("firePoint", rail.gun.transform, 0, -0.8f);
            rail.laser = DownLaser(rail.gun.transform, -0.8f).gameObject;
            rail.rocketSpawn = Make.Go("rocketSpawn", go.transform, 0, 1.2f);
            rail.rocket = Assets.EnemyRocket;
            rail.checkLeft = Make.Probe<colliderCheck>("checkLeft", go.transform, -2, 0, 1, 1);
            rail.checkRight = Make.Probe<colliderCheck>("checkRight", go.transform, 2, 0, 1, 1);
            return arena.Block.gameObject;
        });

        /// <summary>
        /// "Shover" waiting hidden high over x 40 (it lands 2.1 up, just clear of the ground) and the
        /// shover1activate trigger at x 6 that drops it in when the player enters.
        /// </summary>
        public static GameObject Shover1Block => Assets.Cached("bosses.shover1", () =>
        {
            Arena arena = new Arena("bossShover1", ShoverWidth, 12, false);
            GameObject go = Boss("shover1", arena, 40, 16.5f, 4, 4, 1200, true);
            shover1 shover = go.AddComponent<shover1>();
            shover.myGameManager = Assets.gm;
            shover.bossContainer = arena.Container;
            shover.shover = go;
            shover.rocket = Assets.EnemyRocket;
            shover.frontCheck = Make.Probe<frontCheck>("frontCheck", go.transform, 2.25f, 0, 0.5f, 3.5f);
            shover.rocketSpawn = Make.Go("rocketSpawn", go.transform, -1, 2.5f);
            GameObject trigger = Make.Go("shover1activate", arena.Block, 6, 0);
            Make.Box(trigger, 1, 12, true, 0, 6);
            shover1activate activate = trigger.AddComponent<shover1activate>();
            activate.myGameManager = Assets.gm;
            activate.shover = go;
            return arena.Block.gameObject;
        });

        /// <summary>
        /// "Star" floating 8 up as a child of the boss container (star1 takes its parent as the
        /// container); walls but no ceiling, as its capsules fall from 50 above.
        /// </summary>
        public static GameObject Star1Block => Assets.Cached("bosses.star1", () =>
        {
            Arena arena = new Arena("bossStar1", StarWidth, 14, false);
            GameObject go = Make.Go("star1", arena.Container.transform);
            go.transform.position = new Vector3(20, 8, 0);
            arena.Opens(go);
            star1 star = go.AddComponent<star1>();
            star.myGameManager = Assets.gm;
            star.bullet = Assets.EnemyBullet;
            StarParts(go, 1000, out star.laser, out star.firePoint, out star.targetPoint);
            star.capsule = Enemies.Capsule1(Enemies.Inspector1);
            return arena.Block.gameObject;
        });

        /// <summary>"Stars": the boss container carries stars1, which spawns a star2 over each of its three placeholders.</summary>
        public static GameObject Stars1Block => Assets.Cached("bosses.stars1", () =>
        {
            Arena arena = new Arena("bossStars1", StarsWidth, 14, false);
            stars1 stars = arena.Container.AddComponent<stars1>();
            stars.myGameManager = Assets.gm;
            stars.star = Star2;
            stars.gate1 = arena.Entry.gameObject;
            stars.gate2 = arena.Exit.gameObject;
            Vector2[] places = { new Vector2(12, 9), new Vector2(25, 11), new Vector2(38, 9) };
            for (int i = 0; i < 3; i++)
            {
                stars.stars[i] = Make.Go("star" + (i + 1), arena.Container.transform);
                stars.stars[i].transform.position = places[i];
            }
            return arena.Block.gameObject;
        });

        /// <summary>
        /// A boss arena block: its entry gate at x 0.5 starts open and a trigger at x 4 closes it
        /// behind the player; its exit gate at width - 0.5 starts closed; the container covers the
        /// inside between the gates up to the walls' height.
        /// </summary>
        sealed class Arena
        {
            public readonly Transform Block;
            public readonly gate Entry, Exit;
            public readonly GameObject Container;

            public Arena(string name, float width, float wallHeight, bool ceiling)
            {
                Block = Make.FlatBlock(name, width).transform;
                Entry = Gate("gate1", 0.5f, true);
                Exit = Gate("gate2", width - 0.5f, false);
                Make.Ground(Block, 0, wallHeight, 1, wallHeight - GateHeight);
                Make.Ground(Block, width - 1, wallHeight, 1, wallHeight - GateHeight);
                if (ceiling) Make.Ground(Block, 0, wallHeight + 2, width, 2);
                GameObject close = Make.Go("gateTriggerClose", Block, 4, 0);
                Make.Box(close, 1, GateHeight, true, 0, GateHeight / 2);
                close.AddComponent<gateTriggerClose>().gate = Entry.gameObject;
                Container = Make.Go("bossContainer", Block, width / 2, wallHeight / 2);
                Make.Box(Container, width - 2, wallHeight, true);
                Container.AddComponent<colliderCheck>();
            }

            /// <summary>Both gates open once that enemy is destroyed.</summary>
            public void Opens(GameObject enemy)
            {
                Entry.enemy = enemy;
                Exit.enemy = enemy;
            }

            gate Gate(string name, float x, bool open)
            {
                GameObject go = Make.Go(name, Block, x, 0);
                go.tag = "Ground";
                go.layer = Make.GroundLayer;
                Make.Sprite(go);
                gate door = go.AddComponent<gate>();
                door.myGameManager = Assets.gm;
                door.animator = go.AddComponent<Animator>();
                door.thisCollider = Make.Box(go, 1, GateHeight, false, 0, GateHeight / 2);
                door.setOpen = open;
                return door;
            }
        }

        /// <summary>
        /// A boss body in its arena at (x, y): tagged Enemy, its sprite and solid box of that size,
        /// enemyHP with a health icon above and a core to drop; a mover gets a Rigidbody2D. The
        /// arena's gates wait for it.
        /// </summary>
        static GameObject Boss(string name, Arena arena, float x, float y, float width, float height, float health, bool mover)
        {
            GameObject go = Make.Go(name, arena.Block, x, y);
            go.tag = "Enemy";
            Body(go, width, height);
            if (mover) go.AddComponent<Rigidbody2D>();
            Health(go, health, 2000).healthObject = HealthIcon(go, height / 2 + 1);
            go.AddComponent<dropLoot>().core = LevelObjects.Drop("core");
            arena.Opens(go);
            return go;
        }

        static void Body(GameObject go, float width, float height)
        {
            Make.Sprite(go).size = new Vector2(width, height);
            Make.Box(go, width, height);
        }

        /// <summary>enemyHP as the inspector sets it: current health filled in, four health icons, the blast.</summary>
        static enemyHP Health(GameObject go, float health, int score)
        {
            enemyHP hp = go.AddComponent<enemyHP>();
            hp.myGameManager = Assets.gm;
            hp.health = health;
            hp.curHealth = health;
            hp.score = score;
            hp.healthIcons = Assets.HealthIcons;
            hp.explosion = Assets.Explosion;
            return hp;
        }

        /// <summary>The health icon (enemyHP.healthObject) y above the body.</summary>
        static GameObject HealthIcon(GameObject go, float y)
        {
            GameObject icon = Make.Go("health", go.transform, 0, y);
            Make.Sprite(icon).sprite = Assets.HealthIcons[0];
            return icon;
        }

        /// <summary>A laser at (0, y) of parent pointing down.</summary>
        static laser DownLaser(Transform parent, float y)
        {
            laser beam = Assets.Laser(parent, 0, y);
            beam.transform.localRotation = Quaternion.Euler(0, 0, -90);
            return beam;
        }

        /// <summary>
        /// A gun tower (battleshiptower1) on go: its gun hangs below and points down at rest; it
        /// sees the player in the area of that size below it.
        /// </summary>
        static battleshiptower1 GunTower(GameObject go, float seeWidth, float seeHeight)
        {
            Make.Sprite(go).size = new Vector2(1.5f, 1.5f);
            battleshiptower1 tower = go.AddComponent<battleshiptower1>();
            tower.myGameManager = Assets.gm;
            tower.bullet = Assets.EnemyBullet;
            tower.gun = Make.Go("gun", go.transform, 0, -0.5f);
            Make.Sprite(tower.gun);
            tower.firePoint = Make.Go("firePoint", tower.gun.transform, 0, -1);
            tower.targetPoint = Make.Go("targetPoint", tower.gun.transform, 0, -2);
            tower.playerCheck = Make.Probe<colliderCheck>("playerCheck", go.transform, 0, -seeHeight / 2, seeWidth, seeHeight);
            return tower;
        }

        /// <summary>An acu1 tower: 2 wide and 4 tall (the player passes under it), the attack it unlocks once hit.</summary>
        static GameObject AcuTower(string name, bool laser, bool rockets, bool spheres) => Assets.Cached("bosses." + name, () =>
        {
            GameObject go = Assets.Prefab(name);
            go.tag = "Enemy";
            Body(go, 2, 4);
            Health(go, 300, 500);
            acuTower1 tower = go.AddComponent<acuTower1>();
            tower.bLaser = laser;
            tower.bRockets = rockets;
            tower.bSpheres = spheres;
            return go;
        });

        /// <summary>acu1's large rocket: the enemy rocket at 1.5 times the size, its blast radius too.</summary>
        static GameObject RocketL => Assets.Cached("bosses.rocketL", () =>
        {
            GameObject rocket = Assets.Rocket("enemyRocketL", "Enemy", 15);
            rocket.transform.localScale = new Vector3(1.5f, 1.5f, 1);
            return rocket;
        });

        /// <summary>
        /// acu1's sphere: a solid ball of radius 1.2 on a Rigidbody2D; its rotating child "enemy"
        /// (tagged Enemy) carries enemyHP for the whole sphere; side probes see the player and enemies.
        /// </summary>
        static GameObject AcuSphere => Assets.Cached("bosses.acuSphere1", () =>
        {
            GameObject go = Assets.Prefab("acuSphere1");
            go.AddComponent<Rigidbody2D>();
            Make.Circle(go, 1.2f);
            GameObject body = Make.Go("enemy", go.transform);
            body.tag = "Enemy";
            Make.Sprite(body).size = new Vector2(2.4f, 2.4f);
            Make.Circle(body, 1.2f, true);
            Health(body, 100, 200).enemyObject = go;
            acuSphere1 sphere = go.AddComponent<acuSphere1>();
            sphere.myGameManager = Assets.gm;
            sphere.enemy = body;
            sphere.triggerLeft = Make.Probe<colliderCheck>("triggerLeft", go.transform, -1.3f, 0, 0.4f, 1.6f);
            sphere.triggerRight = Make.Probe<colliderCheck>("triggerRight", go.transform, 1.3f, 0, 0.4f, 1.6f);
            return go;
        });

        /// <summary>
        /// acu1's battleship: an 8 by 2 hull with side probes, two tower spawn points under it, a jet
        /// on each side with the player pusher below it; it drops the core.
        /// </summary>
        static GameObject Battleship => Assets.Cached("bosses.battleship1", () =>
        {
            GameObject go = Assets.Prefab("battleship1");
            go.tag = "Enemy";
            Body(go, 8, 2);
            go.AddComponent<Rigidbody2D>();
            Health(go, 1000, 3000).healthObject = HealthIcon(go, 2);
            go.AddComponent<dropLoot>().core = LevelObjects.Drop("core");
            battleship1 ship = go.AddComponent<battleship1>();
            ship.myGameManager = Assets.gm;
            ship.checkLeft = Make.Probe<colliderCheck>("checkLeft", go.transform, -4.5f, 0, 1, 1.5f);
            ship.checkRight = Make.Probe<colliderCheck>("checkRight", go.transform, 4.5f, 0, 1, 1.5f);
            ship.tower = BattleshipTower;
            ship.towerSpawnLeft = Make.Go("towerSpawnLeft", go.transform, -2.5f, -1);
            ship.towerSpawnRight = Make.Go("towerSpawnRight", go.transform, 2.5f, -1);
            ship.jetLeft = Make.Go("jetLeft", go.transform, -3, -1);
            ship.jetLeft.transform.localRotation = Quaternion.Euler(0, 0, 30);
            Make.Sprite(ship.jetLeft);
            ship.jetRight = Make.Go("jetRight", go.transform, 3, -1);
            ship.jetRight.transform.localRotation = Quaternion.Euler(0, 0, -30);
            Make.Sprite(ship.jetRight);
            ship.playerPusherLeft = Make.Probe<colliderCheck>("playerPusherLeft", go.transform, -3, -7, 2, 11);
            ship.playerPusherRight = Make.Probe<colliderCheck>("playerPusherRight", go.transform, 3, -7, 2, 11);
            return go;
        });

        /// <summary>The battleship's gun tower: a solid 1.5 box (enemyHP) that sees 24 down.</summary>
        static GameObject BattleshipTower => Assets.Cached("bosses.battleshiptower1", () =>
        {
            GameObject go = Assets.Prefab("battleshiptower1");
            go.tag = "Enemy";
            Make.Box(go, 1.5f, 1.5f);
            GunTower(go, 30, 24);
            Health(go, 150, 300);
            return go;
        });

        /// <summary>
        /// queen1's child: a small body (enemyHP) on a Rigidbody2D, the player probe, its blast radius
        /// of 4 and a gun point down each side.
        /// </summary>
        static GameObject QueenChild => Assets.Cached("bosses.queen1Child", () =>
        {
            GameObject go = Assets.Prefab("queen1Child");
            go.tag = "Enemy";
            Body(go, 1.2f, 1.2f);
            go.AddComponent<Rigidbody2D>();
            Health(go, 30, 100);
            queen1Child child = go.AddComponent<queen1Child>();
            child.myGameManager = Assets.gm;
            child.playerTrigger = Make.Probe<colliderCheck>("playerTrigger", go.transform, 0, 0, 2, 2);
            child.dmgRadius = Make.Go("dmgRadius", go.transform);
            Make.Circle(child.dmgRadius, 4, true);
            child.dmgRadius.AddComponent<explosionRadius>();
            child.explosion = Assets.Explosion;
            child.bullet = Assets.EnemyBullet;
            for (int i = 0; i < 2; i++)
            {
                float side = i == 0 ? -1 : 1;
                child.firePoints[i] = Make.Go("firePoint", go.transform, 0.5f * side, -0.5f);
                child.targetPoints[i] = Make.Go("targetPoint", go.transform, 1.5f * side, -1.5f);
            }
            return go;
        });

        /// <summary>
        /// stars1's star: star2 with its parts (it takes its parent, stars1, as the container); it
        /// drops the core, which stars1 keeps on the last star only.
        /// </summary>
        static GameObject Star2 => Assets.Cached("bosses.star2", () =>
        {
            GameObject go = Assets.Prefab("star2");
            star2 star = go.AddComponent<star2>();
            star.myGameManager = Assets.gm;
            star.bullet = Assets.EnemyBullet;
            StarParts(go, 400, out star.laser, out star.firePoint, out star.targetPoint);
            return go;
        });

        /// <summary>
        /// A star's body (radius 1.5, tagged Enemy, enemyHP, loot) and its four sides, in the order
        /// right, up, left, down: a laser 1.6 out, a fire point 1.8 out and a target point 3 out.
        /// </summary>
        static void StarParts(GameObject go, float health, out GameObject[] lasers, out GameObject[] firePoints, out GameObject[] targetPoints)
        {
            go.tag = "Enemy";
            Make.Sprite(go).size = new Vector2(3, 3);
            Make.Circle(go, 1.5f);
            Health(go, health, 2000);
            dropLoot loot = go.AddComponent<dropLoot>();
            loot.core = LevelObjects.Drop("core");
            loot.circuits = loot.circuitm = loot.circuitl = LevelObjects.Drop("circuit");
            lasers = new GameObject[4];
            firePoints = new GameObject[4];
            targetPoints = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                Quaternion turn = Quaternion.Euler(0, 0, 90 * i);
                Vector3 side = turn * new Vector3(1, 0, 0);
                laser beam = Assets.Laser(go.transform, 1.6f * side.x, 1.6f * side.y);
                beam.transform.localRotation = turn;
                lasers[i] = beam.gameObject;
                firePoints[i] = Make.Go("firePoint" + i, go.transform, 1.8f * side.x, 1.8f * side.y);
                targetPoints[i] = Make.Go("targetPoint" + i, go.transform, 3 * side.x, 3 * side.y);
            }
        }
    }
}
