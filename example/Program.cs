using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The start: `dotnet run --project example [seed] [seconds] [--quit]`. It boots the program
    /// (MainMenu), presses Play as a player would, then plays the level for the given seconds
    /// (walk right, jump, aim at the nearest enemy, fire, use the active item, take loot) and prints
    /// one line per thing that happened and a summary. With --quit it presses Quit in the menu.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string[] numbers = args.Where(a => !a.StartsWith("--")).ToArray();
            int seed = numbers.Length > 0 ? int.Parse(numbers[0], CultureInfo.InvariantCulture) : 1;
            float seconds = numbers.Length > 1 ? float.Parse(numbers[1], CultureInfo.InvariantCulture) : 60;
            var run = new Run();
            run.Start(seed);
            if (args.Contains("--quit"))
            {
                float ran = 0;
                Click("Quit", () => { EngineLoop.Frame(); ran += 1 / 60f; });
                ran += EngineLoop.Run(seconds);
                Console.WriteLine($"quit from the menu after {ran:F2} s");
                return 0;
            }
            run.Play(seconds);
            run.Summary();
            return 0;
        }

        /// <summary>
        /// Clicks the active button of that name as a player does, a frame a step: the pointer
        /// moves over it, presses, releases and moves away. frame runs a frame (EngineLoop.Frame if null).
        /// </summary>
        public static bool Click(string name, Action frame = null)
        {
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
            if (button == null) return false;
            foreach (bool pressed in new[] { false, true, false })
            {
                Input.SetPointer(button.gameObject, pressed);
                if (frame != null) frame();
                else EngineLoop.Frame();
            }
            Input.SetPointer(null, false);
            return true;
        }
    }

    /// <summary>One run of the game, watched frame by frame.</summary>
    public class Run
    {
        const float Frame = 1 / 60f;
        readonly Dictionary<enemyHP, float> health = new Dictionary<enemyHP, float>();
        float time, nextStatus, nextItem;
        int shots, hits, kills, pickups, depth, score, firstShots, firstKills;
        float hp;
        bool inLevel, ended;

        public int Hits => hits;

        static gameManager gm => Assets.gm;

        void Log(string line) => Console.WriteLine($"[{time,7:F2}] {line}");

        public void Start(int seed)
        {
            Game.Boot(seed);
            Log($"scene loaded: MainMenu (seed {seed}, version {gm.gameVersion})");
            Frames(30);
        }

        /// <summary>Presses Play, waits for the level, then plays it for that long.</summary>
        public void Play(float seconds)
        {
            shots = firstShots = gm.shotsFired;
            kills = firstKills = gm.enemiesKilled;
            Program.Click("Play", () => Frames(1));
            Log($"Play: depth {gm.levelDepth}, score {gm.score}, HP {gm.playerHP}, weather {gm.weatherThemes[gm.gameWeather]}");
            float end = time + seconds;
            while (time < end && !ended)
            {
                if (inLevel) Drive();
                Frames(1);
            }
            Input.SetAxis("Horizontal", 0);
            Input.SetButton("Fire1", false);
        }

        void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.Frame(Frame);
                time += Frame;
                Watch();
            }
        }

        /// <summary>The player's hands: walk right, hop, aim at the nearest enemy and fire, use the item, take loot.</summary>
        void Drive()
        {
            GameObject player = GameObject.FindWithTag("Player");
            if (!player) return;
            if (gm.isLooting)
            {
                Program.Click("lootButton1", () => Frames(1));
                return;
            }
            Input.SetAxis("Horizontal", 1);
            Input.SetButton("Jump", time % 1.5f < 0.3f);
            enemyHP target = UnityEngine.Object.FindObjectsOfType<enemyHP>()
                .OrderBy(e => Vector3.Distance(e.transform.position, player.transform.position)).FirstOrDefault();
            bool near = target && Vector3.Distance(target.transform.position, player.transform.position) < 25;
            Camera camera = Camera.main;
            if (near && camera) Input.mousePosition = camera.WorldToScreenPoint(target.transform.position);
            else if (camera) Input.mousePosition = camera.WorldToScreenPoint(player.transform.position + new Vector3(10, 0, 0));
            Input.SetButton("Fire1", near);
            Input.SetButton("Item", time >= nextItem && time < nextItem + 0.1f);
            if (time >= nextItem + 0.1f) nextItem = time + 10;
        }

        /// <summary>Prints what changed in this frame.</summary>
        void Watch()
        {
            bool level = UnityEngine.Object.FindObjectsOfType<LevelManager>().Length > 0;
            if (level && !inLevel)
            {
                LevelManager manager = UnityEngine.Object.FindObjectsOfType<LevelManager>()[0];
                var names = new[] { manager.startBlocks, manager.pathBlocks, manager.eventBlocks, manager.extractionBlocks, manager.nextLevelBlocks, manager.bossBlocks, manager.endBlocks }
                    .SelectMany(list => list).Select(b => b.block.name + "(Clone)").ToHashSet();
                var built = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && names.Contains(t.gameObject.name)).Select(t => t.gameObject.name.Replace("(Clone)", ""));
                Log("scene loaded: LevelGenerated, depth " + gm.levelDepth);
                Log("blocks built: " + string.Join(", ", built));
                health.Clear();
                depth = gm.levelDepth;
                hp = 0;
                nextStatus = time + 1;
            }
            inLevel = level;
            if (!inLevel) return;
            if (gm.shotsFired != shots)
            {
                Log($"shots: {gm.shotsFired - firstShots}");
                shots = gm.shotsFired;
            }
            foreach (enemyHP enemy in UnityEngine.Object.FindObjectsOfType<enemyHP>())
            {
                if (health.TryGetValue(enemy, out float before) && enemy.curHealth < before)
                {
                    hits++;
                    Log($"hit: {enemy.gameObject.name} {before:F0} -> {enemy.curHealth:F0}");
                }
                health[enemy] = enemy.curHealth;
            }
            if (gm.enemiesKilled != kills)
            {
                Log($"kills: {gm.enemiesKilled - firstKills}");
                kills = gm.enemiesKilled;
            }
            int carried = MatsManager.instance.currentMats.Sum(m => m.amount);
            if (carried != pickups)
            {
                Log($"pickup: {carried} materials carried");
                pickups = carried;
            }
            GameObject player = GameObject.FindWithTag("Player");
            // HP shows as the bar does, in whole points; it is 0 until the player's Start has run.
            float playerHp = player ? (float)Math.Ceiling(player.GetComponent<playerHP>().getHP()) : hp;
            if (playerHp < hp) Log($"HP: {hp} -> {playerHp}");
            hp = playerHp;
            if (gm.levelDepth != depth)
            {
                Log($"depth: {gm.levelDepth}");
                depth = gm.levelDepth;
            }
            if (time >= nextStatus)
            {
                Log($"score {gm.score}, HP {hp:F0}, x {(player ? player.transform.position.x : 0):F1}");
                nextStatus = time + 5;
            }
            score = gm.score;
            if ((gm.isGameOver || gm.isGameWon) && !ended)
            {
                ended = true;
                Log(gm.isGameWon ? "run won" : "game over");
            }
        }

        public void Summary()
        {
            Console.WriteLine($"summary: {time:F1} s, depth {gm.levelDepth}, score {score}, HP {hp:F0}, shots {gm.shotsFired - firstShots}, hits {hits}, kills {gm.enemiesKilled - firstKills}, materials {pickups}, {(gm.isGameWon ? "won" : gm.isGameOver ? "game over" : "still playing")}");
        }
    }
}
