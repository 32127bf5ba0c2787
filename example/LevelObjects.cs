using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace Example
{
    /// <summary>
    /// Level objects, loot, materials, the exit door and extraction, and the blocks that hold them.
    /// Blocks are 40 wide and flat; objects stand on the ground (y = 0) of their block.
    /// </summary>
    public static class LevelObjects
    {
        const float Width = 40;

        /// <summary>The start: ground, a wall on the left and the grave of the last death.</summary>
        public static List<Blocks> StartBlocks() => Assets.Cached("startBlocks", () =>
        {
            GameObject block = Make.FlatBlock("startBlock", Width);
            Make.Ground(block.transform, -2, 30, 2, 30);
            Grave(block.transform, 14);
            return new List<Blocks> { Make.Block(block, Width, 0) };
        });

        /// <summary>The end: ground and a wall on the right.</summary>
        public static List<Blocks> EndBlocks() => Assets.Cached("endBlocks", () =>
        {
            GameObject block = Make.FlatBlock("endBlock", Width);
            Make.Ground(block.transform, Width - 2, 30, 2, 30);
            return new List<Blocks> { Make.Block(block, Width, 0) };
        });

        /// <summary>
        /// Four event blocks: loot crate, first aid and loot trap; capsule and mine ambushes; a gate
        /// with its lever and closing trigger; a factory conveyor and a foreground that fades.
        /// </summary>
        public static List<Blocks> EventBlocks() => Assets.Cached("eventBlocks", () =>
        {
            GameObject loot = Make.FlatBlock("eventLoot", Width);
            LootCrate(loot.transform, 10);
            FirstAid(loot.transform, 20);
            LootTrap(loot.transform, 30);

            GameObject ambush = Make.FlatBlock("eventAmbush", Width);
            AmbushCapsule(ambush.transform, 10);
            AmbushMines(ambush.transform, 28);

            GameObject gates = Make.FlatBlock("eventGate", Width);
            Gate(gates.transform, 16);

            GameObject factory = Make.FlatBlock("eventFactory", Width);
            Factory(factory.transform, 16);
            FrontGround(factory.transform, 30, 8);

            return new List<Blocks> { Make.Block(loot, Width, 0), Make.Block(ambush, Width, 0), Make.Block(gates, Width, 0), Make.Block(factory, Width, 0) };
        });

        /// <summary>The extraction zone in the middle of its block, with its helicopter.</summary>
        public static List<Blocks> ExtractionBlocks() => Assets.Cached("extractionBlocks", () =>
        {
            GameObject block = Make.FlatBlock("extractionBlock", Width);
            Extraction(block.transform, Width / 2);
            return new List<Blocks> { Make.Block(block, Width, 0) };
        });

        /// <summary>The exit door in the middle of its block.</summary>
        public static List<Blocks> NextLevelBlocks() => Assets.Cached("nextLevelBlocks", () =>
        {
            GameObject block = Make.FlatBlock("nextLevelBlock", Width);
            Door(block.transform, Width / 2);
            return new List<Blocks> { Make.Block(block, Width, 0) };
        });

        /// <summary>A material drop prefab (collectible) of one material code of Assets.Materials.</summary>
        public static GameObject Drop(string code) => Assets.Cached("drop-" + code, () =>
        {
            GameObject go = MakeDrop("collectible-" + code);
            go.GetComponent<collectible>().type = code;
            return go;
        });

        /// <summary>A material drop prefab whose material collectibleRnd picks by drop chance.</summary>
        public static GameObject RandomDrop => Assets.Cached("dropRandom", () =>
        {
            GameObject go = MakeDrop("collectibleRnd");
            go.AddComponent<collectibleRnd>();
            return go;
        });

        /// <summary>A pickup: a small trigger with collectible, its image as child(0).</summary>
        static GameObject MakeDrop(string name)
        {
            GameObject go = Assets.Prefab(name);
            Make.Box(go, 0.6f, 0.6f, true);
            go.AddComponent<collectible>();
            Make.Sprite(Make.Go("img", go.transform));
            return go;
        }

        /// <summary>The grave: shown at gm.graveDepth; its child gives back the grave's score.</summary>
        public static grave Grave(Transform parent, float x)
        {
            GameObject go = Make.Go("grave", parent, x, 0);
            grave marker = go.AddComponent<grave>();
            marker.myGameManager = Assets.gm;
            marker.child = Make.Go("graveCollectible", go.transform, 0, 1);
            Make.Sprite(marker.child);
            Make.Box(marker.child, 1.5f, 2, true);
            marker.child.AddComponent<graveCollectible>().myGameManager = Assets.gm;
            return marker;
        }

        /// <summary>A loot crate: touching it opens the loot panel.</summary>
        public static loot LootCrate(Transform parent, float x)
        {
            GameObject go = Make.Go("loot", parent, x, 0.75f);
            Make.Sprite(go);
            Make.Box(go, 1.5f, 1.5f, true);
            loot crate = go.AddComponent<loot>();
            crate.myGameManager = Assets.gm;
            return crate;
        }

        /// <summary>A first aid kit: heals 40 below max HP; its image bobs as child(0).</summary>
        public static firstAid FirstAid(Transform parent, float x)
        {
            GameObject go = Make.Go("firstAid", parent, x, 0.75f);
            Make.Sprite(Make.Go("img", go.transform), "firstAid");
            Make.Box(go, 1, 1, true);
            return go.AddComponent<firstAid>();
        }

        /// <summary>A trapped crate: explodes on the player or a bullet, hurting what is within 3.</summary>
        public static loottrap LootTrap(Transform parent, float x)
        {
            GameObject go = Make.Go("loottrap", parent, x, 0.75f);
            Make.Sprite(go);
            Make.Box(go, 1.5f, 1.5f, true);
            loottrap trap = go.AddComponent<loottrap>();
            trap.damage = 20;
            trap.myGameManager = Assets.gm;
            trap.explosion = Assets.Explosion;
            trap.dmgRadius = Make.Go("dmgRadius", go.transform);
            Make.Circle(trap.dmgRadius, 3, true);
            trap.dmgRadius.AddComponent<explosionRadius>();
            return trap;
        }

        /// <summary>A capsule ambush: a trigger 8 wide; at half of the entries a pod with an inspector drops 5 s later.</summary>
        public static ambushcapsule1 AmbushCapsule(Transform parent, float x)
        {
            GameObject go = Make.Go("ambushcapsule1", parent, x, 0);
            Make.Box(go, 8, 6, true, 0, 3);
            ambushcapsule1 ambush = go.AddComponent<ambushcapsule1>();
            ambush.capsule = Enemies.Capsule1(Enemies.Inspector1);
            return ambush;
        }

        /// <summary>
        /// A mine ambush: a trigger 8 wide with a probe on each side; at half of the entries five mines
        /// drop ahead of the player, laid leftward when the right probe holds the player.
        /// </summary>
        public static ambushmines1 AmbushMines(Transform parent, float x)
        {
            GameObject go = Make.Go("ambushmines1", parent, x, 0);
            Make.Box(go, 8, 6, true, 0, 3);
            ambushmines1 ambush = go.AddComponent<ambushmines1>();
            ambush.mine = Enemies.Mine1;
            ambush.triggerLeft = Make.Probe<colliderCheck>("triggerLeft", go.transform, -5, 3, 4, 6);
            ambush.triggerRight = Make.Probe<colliderCheck>("triggerRight", go.transform, 5, 3, 4, 6);
            return ambush;
        }

        /// <summary>
        /// A gate at x that starts open (its lever flipped at start), a trigger 6 past it that closes
        /// it behind the player once, and its lever 12 past it that opens it again.
        /// </summary>
        public static gate Gate(Transform parent, float x)
        {
            GameObject go = Make.Go("gate", parent, x, 0);
            Make.Sprite(go);
            go.tag = "Ground";
            go.layer = Make.GroundLayer;
            gate door = go.AddComponent<gate>();
            door.myGameManager = Assets.gm;
            door.animator = go.AddComponent<Animator>();
            door.thisCollider = Make.Box(go, 1, 12, false, 0, 6);
            door.setOpen = true;
            GameObject handle = Make.Go("lever", parent, x + 12, 0.5f);
            Make.Sprite(handle);
            Make.Box(handle, 1, 1, true);
            lever flip = handle.AddComponent<lever>();
            flip.animator = handle.AddComponent<Animator>();
            door.lever = handle;
            GameObject close = Make.Go("gateTriggerClose", parent, x + 6, 0);
            Make.Box(close, 1, 6, true, 0, 3);
            close.AddComponent<gateTriggerClose>().gate = go;
            return door;
        }

        /// <summary>
        /// A conveyor between two factories 10 away on each side, 6 up; it stops once one is
        /// destroyed. Its machine noise loops at the sound setting (setVolumeOnExternNoise).
        /// </summary>
        public static factoryConveyor Factory(Transform parent, float x)
        {
            GameObject go = Make.Go("factoryConveyor", parent, x, 0.25f);
            Make.Sprite(go);
            go.AddComponent<Animator>();
            AudioSource noise = go.AddComponent<AudioSource>();
            noise.clip = Make.Clip("factoryNoise", 5);
            noise.loop = true;
            noise.Play();
            go.AddComponent<setVolumeOnExternNoise>().myGameManager = Assets.gm;
            factoryConveyor conveyor = go.AddComponent<factoryConveyor>();
            conveyor.factoryLeft = Factory("factoryLeft", go.transform, -10);
            conveyor.factoryRight = Factory("factoryRight", go.transform, 10);
            return conveyor;
        }

        static GameObject Factory(string name, Transform parent, float x)
        {
            GameObject go = Make.Go(name, parent, x, 6);
            go.tag = "Enemy";
            Make.Sprite(go);
            Make.Box(go, 3, 3);
            enemyHP hp = go.AddComponent<enemyHP>();
            hp.health = 50;
            hp.myGameManager = Assets.gm;
            hp.explosion = Assets.Explosion;
            return go;
        }

        /// <summary>A foreground tilemap over [x, x + width] that fades while the player is inside it.</summary>
        public static frontGround FrontGround(Transform parent, float x, float width)
        {
            GameObject go = Make.Go("frontGround", parent, x + width / 2, 0);
            go.AddComponent<Tilemap>();
            Make.Box(go, width, 8, true, 0, 4);
            return go.AddComponent<frontGround>();
        }

        /// <summary>
        /// The extraction zone (16 wide) at x with its light and wait signs, its helicopter, which
        /// lands 5 above the zone's origin with a trigger that reaches the ground, and the pods it
        /// drops (an inspector or a drone).
        /// </summary>
        public static extractionPoint Extraction(Transform parent, float x)
        {
            GameObject go = Make.Go("extractionPoint", parent, x, 0);
            Make.Box(go, 16, 6, true, 0, 3);
            extractionPoint zone = go.AddComponent<extractionPoint>();
            zone.myGameManager = Assets.gm;
            zone.lightObject = Make.Go("light", go.transform, 0, 4);
            Make.Sprite(zone.lightObject);
            zone.lightObject.SetActive(false);
            zone.waitObject = Make.Go("wait", go.transform, 0, 6);
            Make.Sprite(zone.waitObject);
            zone.waitObject.SetActive(false);
            zone.chinookObject = Make.Go("chinook", go.transform);
            Make.Sprite(zone.chinookObject);
            Make.Box(zone.chinookObject, 8, 10, true);
            zone.chinookObject.AddComponent<extractionChinook>().myGameManager = Assets.gm;
            zone.chinookObject.SetActive(false);
            zone.capsule = new[] { Enemies.Capsule1(Enemies.Inspector1), Enemies.Capsule1(Enemies.Drone1, true) };
            return zone;
        }

        /// <summary>The exit door at x: the outer probe (12 wide) opens it, the inner one (1 wide) takes the player.</summary>
        public static nextLevel Door(Transform parent, float x)
        {
            GameObject go = Make.Go("nextLevel", parent, x, 0);
            Make.Sprite(go);
            nextLevel door = go.AddComponent<nextLevel>();
            door.myGameManager = Assets.gm;
            door.animator = go.AddComponent<Animator>();
            door.outerTrigger = Make.Probe<playerCheck>("outerTrigger", go.transform, 0, 3, 12, 6);
            door.innerTrigger = Make.Probe<playerCheck>("innerTrigger", go.transform, 0, 1.5f, 1, 3);
            return door;
        }
    }
}
