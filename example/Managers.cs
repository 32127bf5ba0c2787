/*
 * Builds the MainMenu managers as root objects and fills each with the game's data set. Create
 * wires the shared gameManager from Assets.gm into the managers that take one, then fills their
 * arrays: silent placeholder sounds, weapons from PlayerWeapons.All, the five active items, start
 * options, item tiers and the material list. The Option, Stats and Item helpers turn short
 * literals into StartStats, StartStatsStats and Items records. Effect prefabs come through
 * Assets.Cached under their own name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The managers of the MainMenu scene with the game's data set: one root object each, made anew
    /// with every MainMenu build (a second copy destroys itself in Awake, as in Unity).
    /// </summary>
    public static class Managers
    {
        /// <summary>Every name the scripts play or stop; the looping ones are stopped by name.</summary>
        static readonly string[] sounds =
        {
            "bullet-hit2", "button-hover1", "button1", "door-close1", "door-open1", "enemy-shoot1", "explosion1",
            "flamethrower", "grenade-launch", "gun1", "heal1", "landing1", "laser", "laser-charge",
            "laser-charge-player", "laser-player", "laser-player-single-shot", "lose1", "overheated1", "reload1",
            "rocket-launch", "scream1", "sos1", "step1", "tick1", "win1",
        };
        /// <summary>
        /// Each name here must also be in sounds, since the loop flag is set only by looking a
        /// sound's name up in this list; all five are present.
        /// </summary>
        static readonly string[] looping = { "flamethrower", "laser", "laser-charge", "laser-charge-player", "laser-player" };

        public static void Create()
        {
            // The one gameManager that the audio manager and stats receive through myGameManager.
            gameManager gm = Assets.gm;

            // No parent is given, so each manager is a root object.
            AudioManager audio = Make.Go("AudioManager").AddComponent<AudioManager>();
            audio.myGameManager = gm;
            // Every sound gets a 0.5 s silent clip: 0.5 x 44100 = 22050 mono samples; loop is true
            // only for the five looping names.
            audio.sounds = sounds.Select(name => new Sound { name = name, clip = Make.Clip(name, 0.5f), loop = looping.Contains(name) }).ToArray();
            // Music tracks are longer clips (90 s = 3969000 samples, 120 s = 5292000) at volume
            // 0.8.
            audio.music = new[]
            {
                new Sound { name = "music1", clip = Make.Clip("music1", 90), volume = 0.8f },
                new Sound { name = "music2", clip = Make.Clip("music2", 120), volume = 0.8f },
            };

            Make.Go("weaponManager").AddComponent<weaponManager>().weapons = PlayerWeapons.All();
            Make.Go("activeItemsManager").AddComponent<activeItemsManager>().activeItems = ActiveItems();

            startStatsManager startStats = Make.Go("startStatsManager").AddComponent<startStatsManager>();
            // In each set the first option is selectable and free; the rest carry material codes
            // as costs. Stat values go in as given, so Pyro's maxHP -5 lowers it.
            startStats.startClass = new[]
            {
                Option("Soldier", "Sturdy all-rounder.", true, Stats(("maxHP", 10), ("bulletDmg", 1))),
                Option("Pyro", "Burns things.", false, Stats(("pyroDmg", 2), ("maxHP", -5)), "scrap", "circuit"),
                Option("Engineer", "Lasers and luck.", false, Stats(("laserDmg", 2), ("luck", 0.05f)), "circuit", "battery"),
            };
            startStats.gloves = new[]
            {
                Option("Work Gloves", "Faster reload.", true, Stats(("reloadSpeed", 0.1f))),
                Option("Trigger Gloves", "Faster fire.", false, Stats(("fireRate", 0.1f)), "scrap"),
            };
            startStats.boots = new[]
            {
                Option("Sneakers", "Run faster.", true, Stats(("movementSpeed", 1))),
                Option("Jump Boots", "Jump higher.", false, Stats(("jumpHeight", 2)), "circuit"),
            };
            startStats.equipment = new[]
            {
                Option("Medkit", "Slow regeneration.", true, Stats(("healthRegen", 0.5f))),
                Option("Armor Vest", "Takes the edge off.", false, Stats(("armor", 0.2f)), "battery", "core"),
                Option("Lucky Charm", "Better loot.", false, Stats(("luck", 0.1f)), "scrap"),
            };

            // Items are split into three tiers of two, each adding one stat.
            itemManager items = Make.Go("itemManager").AddComponent<itemManager>();
            // Item builds the info text from the stat: "Energy Drink" shows "movementSpeed +1",
            // "Ammo Belt" shows "ammo +0.1".
            items.commonItems = new[] { Item("Energy Drink", "movementSpeed", 1), Item("Ammo Belt", "ammo", 0.1f) };
            items.specialItems = new[] { Item("Hollow Points", "bulletDmg", 2), Item("Clover", "luck", 0.05f) };
            items.rareItems = new[] { Item("Nano Armor", "armor", 0.2f), Item("Overclock", "fireRate", 0.15f) };

            // Each material is copied from Assets.Materials into a Mat, with a blank sprite named
            // by its code as its image.
            Make.Go("matsList").AddComponent<matsList>().list = Assets.Materials
                .Select(m => new Mat { name = m.name, code = m.code, cost = m.cost, dropChance = m.dropChance, image = Make.BlankSprite(m.code) })
                .ToList();
            Make.Go("MatsManager").AddComponent<MatsManager>();
            Make.Go("stats").AddComponent<stats>().myGameManager = gm;
        }

        /// <summary>
        /// The five active items, index = id. Bonus score, rampage and first aid instantiate their
        /// gameObject on the player as an effect; the impact grenade throws its granade prefab.
        /// </summary>
        static ActiveItems[] ActiveItems() => new[]
        {
            new ActiveItems { name = "Sprint", info = "Run faster while held.", selectable = true },
            new ActiveItems { name = "Bonus Score", info = "+5000 score.", costs = new List<string> { "scrap", "circuit" }, gameObject = Effect("bonusScoreEffect") },
            new ActiveItems { name = "Rampage", info = "Fire faster for 10 s.", costs = new List<string> { "circuit", "battery" }, gameObject = Effect("rampageEffect") },
            new ActiveItems { name = "Impact Grenade", info = "Explodes on impact.", selectable = true, gameObject = PlayerWeapons.ImpactGrenade },
            new ActiveItems { name = "First Aid", info = "Heals 40 HP.", costs = new List<string> { "scrap", "battery" }, gameObject = Effect("firstAidEffect") },
        };

        /// <summary>An item's effect shown on the player: a blank sprite (the animation is art).</summary>
        static GameObject Effect(string name) => Assets.Cached(name, () =>
        {
            // Built as a prefab through Assets.Prefab, then given a sprite named after the object.
            GameObject go = Assets.Prefab(name);
            Make.Sprite(go);
            return go;
        });

        /// <summary>
        /// costs is params, so an option listing no codes gets an empty list rather than null.
        /// </summary>
        static StartStats Option(string name, string info, bool selectable, StartStatsStats[] entries, params string[] costs)
        {
            return new StartStats { name = name, info = info, selectable = selectable, thisStartStatsStats = entries, costs = costs.ToList() };
        }

        static StartStatsStats[] Stats(params (string stat, float value)[] entries)
        {
            // Each (stat, value) pair becomes one StartStatsStats in the order given.
            return entries.Select(e => new StartStatsStats { stat = e.stat, value = e.value }).ToArray();
        }

        static Items Item(string name, string stat, float value)
        {
            // An item always has exactly one ItemStats entry and is selectable.
            return new Items { name = name, info = stat + " +" + value, selectable = true, thisItemStats = new[] { new ItemStats { stat = stat, value = value } } };
        }
    }
}
