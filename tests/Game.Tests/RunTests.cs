using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// A run's jobs (16 to 22 of JOBS.md): level objects, damage and death, materials, loot, grave,
    /// exit door, extraction. The player is 1 wide, stands on y = 0 and starts at x = 5.
    /// </summary>
    public class RunTests : GameTest
    {

        static void Play(Action add = null) => Host.Play(add);

        /// <summary>Aims at the object and holds Fire1 until it is gone (or 5 s passed).</summary>
        static void ShootAt(GameObject target)
        {
            for (int i = 0; i < 300 && target; i++)
            {
                Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
                Input.SetButton("Fire1", true);
                Host.Frames(1);
            }
            Input.SetButton("Fire1", false);
            Host.Frames(1);
        }

        /// <summary>A copy of the prefab at (x, y), woken at once or with the scene being built.</summary>
        static GameObject Put(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

        /// <summary>One frame of fighting: aims at the nearest enemy that can be hurt and fires while there is one.</summary>
        static void Defend()
        {
            enemyHP target = UnityEngine.Object.FindObjectsOfType<enemyHP>().Where(e => e.gameObject.tag == "Enemy" && !e.bIndestructable)
                .OrderBy(e => Vector3.Distance(e.transform.position, player.transform.position)).FirstOrDefault();
            if (target) Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
            Input.SetButton("Fire1", target);
            Host.Frames(1);
        }

        static int Count<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().Length;

        /// <summary>
        /// Job 16, hazards: first aid is left alone at full HP; a loot trap explodes on the player
        /// (20 damage / armor) and another on a bullet, far from the player (no damage); then the
        /// first aid heals 40 up to max HP and is used up.
        /// </summary>
        [Fact]
        public void LootTrapsExplodeAndFirstAidHealsBelowMaxHP()
        {
            Play(() =>
            {
                LevelObjects.FirstAid(null, 8);
                LevelObjects.LootTrap(null, 12);
                LevelObjects.LootTrap(null, 24);
            });
            Host.Walk(9);
            Assert.Equal(HP, player.GetComponent<playerHP>().getMaxHP());
            Assert.Equal(1, Count<firstAid>());
            Host.Walk(11);
            Assert.Equal(1, Count<loottrap>());
            Assert.Equal(60 - 20 / stats.instance.getStat("armor"), HP, 0.5f);
            float hurt = HP;
            ShootAt(UnityEngine.Object.FindObjectsOfType<loottrap>()[0].gameObject);
            Assert.Equal(0, Count<loottrap>());
            Assert.True(HP >= hurt);
            Host.Walk(8);
            Assert.Equal(0, Count<firstAid>());
            Assert.Equal(Math.Min(60, hurt + 40), HP, 0.5f);
        }

        /// <summary>
        /// Job 16, level parts: the gate starts open (its lever flipped at start), closes behind the
        /// player at gateTriggerClose and opens again at its lever; the foreground fades out while
        /// the player is inside and back in after; the conveyor stops once a factory is shot down.
        /// </summary>
        [Fact]
        public void GateLeverForegroundAndConveyor()
        {
            Play(() =>
            {
                LevelObjects.Gate(null, 8);
                LevelObjects.FrontGround(null, 24, 4);
                LevelObjects.Factory(null, 40);
            });
            gate door = UnityEngine.Object.FindObjectsOfType<gate>()[0];
            Assert.False(door.thisCollider.enabled);
            Host.Walk(15);
            Assert.True(door.thisCollider.enabled);
            Assert.False(door.animator.GetBool("open"));
            Assert.Equal(0, Count<gateTriggerClose>());
            Host.Walk(20);
            Assert.False(door.thisCollider.enabled);
            Assert.True(door.animator.GetBool("open"));

            Tilemap front = UnityEngine.Object.FindObjectsOfType<Tilemap>()[0];
            Host.Walk(26);
            Host.Seconds(0.3f);
            Assert.Equal(0, front.color.a);
            Host.Walk(33);
            Host.Seconds(0.3f);
            Assert.Equal(1, front.color.a);

            Animator conveyor = Host.Named("factoryConveyor").GetComponent<Animator>();
            Assert.Equal(1, conveyor.speed);
            ShootAt(Host.Named("factoryLeft"));
            Assert.Equal(0, conveyor.speed);
        }

        /// <summary>
        /// Job 16, ambushes, with Random seeded before each entry (seed 1: the 50 % roll succeeds,
        /// seed 0: it fails): the capsule ambush drops a pod above itself 5 s after the entry and
        /// goes; the mine ambush drops nothing on a failed roll, rolls again on the next entry and
        /// then drops five mines ahead of the player (x + 20 down to x + 4, 4 apart) and goes.
        /// </summary>
        [Fact]
        public void AmbushesRollHalfTheTime()
        {
            Play(() =>
            {
                LevelObjects.AmbushCapsule(null, 10);
                LevelObjects.AmbushMines(null, 30);
            });
            Random.InitState(1);
            Host.Walk(12);
            Host.Seconds(4);
            Assert.Equal(0, Count<capsule1>());
            Host.Seconds(1);
            capsule1 pod = UnityEngine.Object.FindObjectsOfType<capsule1>().Single();
            Assert.Equal(10, pod.transform.position.x);
            Assert.Equal(0, Count<ambushcapsule1>());

            Host.Walk(21);
            Random.InitState(0);
            Host.Walk(28);
            Host.Seconds(1);
            Assert.Equal(0, Count<mine1>());
            Host.Walk(21);
            Random.InitState(1);
            Host.Walk(28);
            Host.Seconds(1);
            Assert.Equal(new float[] { 34, 38, 42, 46, 50 }, UnityEngine.Object.FindObjectsOfType<mine1>().Select(m => m.transform.position.x).OrderBy(x => x));
            Assert.Equal(0, Count<ambushmines1>());
        }

        /// <summary>
        /// Job 17: a loot trap's 20 damage is divided by armor, flashes the blood overlay and redraws
        /// the bar (6 segments of 25 x 40 for 60 max HP, the lost part 2.5 wide per HP on top, the
        /// rest below); regen heals
        /// healthRegen / 2 every 0.5 s; a trap of 1000 damage takes HP to 0: the run ends, the
        /// game-over panel shows the score and the carried scrap, and the totals and the grave (half
        /// of score plus the materials' value) are saved.
        /// </summary>
        [Fact]
        public void DamageRegenAndDeath()
        {
            Play(() =>
            {
                Put(LevelObjects.Drop("scrap"), 8, 1);
                LevelObjects.LootTrap(null, 12);
                LevelObjects.LootTrap(null, 20).damage = 1000;
            });
            foreach (Transform segment in Host.Named("hpContainer").transform)
                Assert.Equal(new Vector2(25, 40), segment.GetChild(1).GetComponent<RectTransform>().sizeDelta);
            Host.Walk(11, () => HP < 60);
            Assert.Equal(60 - 20 / stats.instance.getStat("armor"), HP);
            Assert.Equal(1, Host.Named("blood").GetComponent<CanvasGroup>().alpha);
            Host.Seconds(0.6f);
            Assert.True(Host.Named("blood").GetComponent<CanvasGroup>().alpha < 0.1f);
            Transform bar = Host.Named("hpContainer").transform;
            Assert.Equal(6, bar.childCount);
            float lost = 0;
            foreach (Transform segment in bar)
            {
                float top = segment.GetChild(0).GetComponent<RectTransform>().sizeDelta.x;
                lost += top;
                Assert.Equal(25, top + segment.GetChild(1).GetComponent<RectTransform>().sizeDelta.x, 0.01f);
            }
            Assert.Equal((60 - HP) * 2.5f, lost, 0.1f);

            float regen = stats.instance.getStat("healthRegen") / 2, before = HP;
            Assert.True(regen > 0);
            Host.Frames(32);
            Assert.Equal(before + regen, HP, 0.01f);

            // Max HP 35: the last of four segments is half wide, and stays so when all of it is lost.
            stats.instance.setStat("maxHP", 35 - Stat("maxHP"));
            player.GetComponent<playerHP>().setHP(20 - HP, true);
            Host.Frames(1);
            Assert.Equal(4, bar.childCount);
            Assert.Equal(12.5f, bar.GetChild(bar.childCount - 1).GetChild(0).GetComponent<RectTransform>().sizeDelta.x);

            Host.Walk(19);
            Assert.Equal(0, HP);
            Assert.True(gm.isGameOver);
            Host.Frames(2);
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(gm.score.ToString(), Host.Named("gameOverScore").GetComponent<TextMeshProUGUI>().text);
            Transform shown = Host.Named("gameOverCollectibles").transform;
            Assert.Equal(1, shown.childCount);
            Assert.Equal("1", shown.GetChild(0).GetChild(0).GetComponent<TextMeshProUGUI>().text);
            Assert.Empty(MatsManager.instance.currentMats);
            ScoresData saved = SaveSystem.LoadScores();
            Assert.Equal(gm.score, saved.totalScore);
            Assert.Equal(1, saved.graveDepth);
            Assert.Equal((gm.score + 50) / 2, saved.graveScore);
        }

        /// <summary>Job 17, the other end: the score counting down to 0 ends the run as well.</summary>
        [Fact]
        public void ScoreZeroEndsTheRun()
        {
            Play();
            gm.score = 10;
            Host.Seconds(1.1f);
            Assert.True(gm.isGameOver);
            Assert.True(HP > 0);
            Assert.NotNull(Host.Named("gameOverPanel"));
            Assert.Equal("0", Host.Named("gameOverScore").GetComponent<TextMeshProUGUI>().text);
        }

        /// <summary>
        /// Job 18: a shot-down enemy's dropLoot makes a random drop (collectibleRnd picks a material
        /// that can drop); it falls to rest just above the ground, and touching it adds it to the
        /// run's list once.
        /// </summary>
        [Fact]
        public void DropFallsAndIsPickedUpOnce()
        {
            Play(() =>
            {
                GameObject enemy = Make.Go("enemy", null, 9, 6);
                enemy.tag = "Enemy";
                Make.Sprite(enemy);
                Make.Box(enemy, 1, 1);
                enemyHP hp = enemy.AddComponent<enemyHP>();
                hp.myGameManager = gm;
                hp.health = 10;
                enemy.AddComponent<dropLoot>().core = LevelObjects.RandomDrop;
            });
            ShootAt(Host.Named("enemy"));
            collectible drop = UnityEngine.Object.FindObjectsOfType<collectible>().Single();
            string code = drop.type;
            Assert.Contains(Assets.Materials, m => m.code == code && m.dropChance > 0);
            Host.Seconds(1);
            Assert.InRange(drop.transform.position.y, 0.8f, 1);
            Assert.Empty(MatsManager.instance.currentMats);
            Host.Walk(10);
            Host.Walk(4);
            Assert.False(drop);
            MatCollected carried = Assert.Single(MatsManager.instance.currentMats);
            Assert.Equal(code, carried.code);
            Assert.Equal(1, carried.amount);
        }

        /// <summary>Plays to the loot crate at x 8 with Random seeded just before: the panel opens.</summary>
        static closeLootUI[] OpenLoot(int seed)
        {
            Play(() => LevelObjects.LootCrate(null, 8));
            Random.InitState(seed);
            Host.Walk(8);
            return UnityEngine.Object.FindObjectsOfType<closeLootUI>();
        }

        static void Pick(closeLootUI card) => card.GetComponent<Button>().onClick.Invoke();

        /// <summary>
        /// Job 19: touching the loot crate pauses and opens the loot panel with three filled offers;
        /// a pick within 0.3 s is ignored; after that the first card (with seed 3 the special item
        /// Clover, luck + 0.05) adds its stats, closes the panel and play resumes.
        /// </summary>
        [Fact]
        public void LootCrateOffersThreeAndAppliesThePick()
        {
            closeLootUI[] cards = OpenLoot(3);
            Assert.True(gm.isLooting && gm.isPaused);
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(0, Count<loot>());
            Assert.Equal(3, cards.Length);
            Assert.All(cards, c => Assert.NotEqual("", c.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text));
            ItemStats clover = Assert.Single(cards[0].selectedItem.thisItemStats);
            float luck = stats.instance.getStat("luck");

            Pick(cards[0]);
            Assert.True(gm.isLooting);
            Host.Frames(20);
            Pick(cards[0]);
            Assert.False(gm.isLooting || gm.isPaused);
            Assert.Null(Host.Named("lootPanel"));
            Assert.Equal(luck + clover.value, stats.instance.getStat(clover.stat));
            Host.Frames(1);
            Assert.Equal(1, Time.timeScale);
        }

        /// <summary>
        /// Job 19, the epic offers: a weapon (seed 35: the flamethrower, index 1) becomes the
        /// player's weapon through shoot.newWeapon; an active item (seed 14: index 2) the selected one.
        /// </summary>
        [Fact]
        public void LootWeaponAndActiveItemPicks()
        {
            closeLootUI card = OpenLoot(35)[0];
            Assert.Equal(1, card.selectedWeapon);
            Host.Frames(20);
            Pick(card);
            Assert.Equal(1, gm.selectedWeapon);
            Assert.Equal(Mathf.Round(30 * stats.instance.getStat("ammo")).ToString(), Host.Named("maxAmmo").GetComponent<TextMeshProUGUI>().text);

            card = OpenLoot(14)[0];
            Assert.Equal(2, card.selectedActiveItem);
            Host.Frames(20);
            Pick(card);
            Assert.Equal(2, gm.selectedActiveItem);
            Assert.False(gm.isLooting);
        }

        /// <summary>
        /// Job 20: at the depth of the last death (set as the saved scores would) the start block's
        /// grave shows; touching it gives back its score once and clears it. At another depth it
        /// stays hidden and gives nothing.
        /// </summary>
        [Fact]
        public void GraveGivesItsScoreBackOnce()
        {
            Play(() => { gm.graveDepth = 1; gm.graveScore = 300; });
            Assert.NotNull(Host.Named("graveCollectible"));
            Host.Walk(12);
            int score = gm.score;
            Host.Walk(16);
            Assert.InRange(gm.score - score, 290, 300);
            Assert.Equal(0, gm.graveDepth + gm.graveScore);
            Assert.Equal(0, Count<grave>());
            score = gm.score;
            Host.Walk(10);
            Host.Walk(16);
            Assert.InRange(gm.score - score, -20, 0);

            Play(() => { gm.graveDepth = 2; gm.graveScore = 300; });
            Assert.Null(Host.Named("graveCollectible"));
            score = gm.score;
            Host.Walk(16);
            Assert.InRange(gm.score - score, -20, 0);
            Assert.Equal(300, gm.graveScore);
        }

        static int Blocks => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.parent == null
            && new[] { "quietEvent(Clone)", "nextLevelBlock(Clone)", "extractionBlock(Clone)" }.Contains(t.name));

        /// <summary>
        /// Job 21: the exit door opens with the player near it; after 0.75 s the player steps in:
        /// the HP (hurt by a loot trap) is kept, depth + 1, the loading screen loads the next level,
        /// which has more blocks between path stretches. From depth 5 a level has no door but an
        /// extraction zone.
        /// </summary>
        [Fact]
        public void ExitDoorLoadsTheNextLevel()
        {
            Play(() =>
            {
                LevelObjects.LootTrap(null, 10);
                if (gm.levelDepth < 5) LevelObjects.Door(null, 16);
            });
            int blocks = Blocks;
            Assert.Equal(2, blocks);
            Host.Walk(13);
            Animator door = UnityEngine.Object.FindObjectsOfType<nextLevel>()[0].animator;
            Assert.True(door.GetBool("Open"));
            Host.Seconds(0.8f);
            float hp = HP;
            Assert.True(hp < 45);
            Host.Walk(16);
            Assert.Equal(2, gm.levelDepth);
            Assert.Equal(hp, gm.playerHP, 0.5f);
            Assert.NotNull(Host.Named("loadingScreen"));
            for (int i = 0; i < 10 && gm.isPaused; i++) Host.Frames(1);
            Assert.False(gm.isPaused);
            Assert.Equal(gm.playerHP, HP);
            Assert.True(Blocks > blocks);

            gm.levelDepth = 4;
            Host.Walk(13);
            Host.Seconds(0.8f);
            Host.Walk(16);
            for (int i = 0; i < 10 && gm.isPaused; i++) Host.Frames(1);
            Assert.Equal(5, gm.levelDepth);
            Assert.Equal(0, Count<nextLevel>());
            Assert.True(Count<extractionPoint>() > 0);
        }

        /// <summary>
        /// Job 2, the level: LevelManager takes the blocks that fit its difficulty, the depth up to
        /// 5; deeper, it takes those of 5. A single path block that fits is used stretch after stretch.
        /// </summary>
        [Fact]
        public async Task TheLevelTakesTheBlocksOfItsDepthUpToFive()
        {
            Task build = Task.Run(() => Play(() =>
            {
                gm.levelDepth = 9;
                UnityEngine.Object.FindObjectsOfType<LevelManager>()[0].pathBlocks = new List<Blocks>
                {
                    Make.Block(Make.FlatBlock("path5", 40), 40, 0, 5, 6), Make.Block(Make.FlatBlock("path6", 40), 40, 0, 6, 100),
                };
            }));
            Assert.Same(build, await Task.WhenAny(build, Task.Delay(TimeSpan.FromSeconds(20))));
            Transform[] all = UnityEngine.Object.FindObjectsOfType<Transform>();
            Assert.True(all.Count(t => t.name == "path5(Clone)") >= 2);
            Assert.DoesNotContain(all, t => t.name == "path6(Clone)");
        }

        /// <summary>
        /// Job 22: in the extraction zone the timer runs (15 to 30 s; done 2 s early) with sirens,
        /// +5 score a blink and pods dropping; the helicopter flies in and touching it wins: the win
        /// panel, the score added to totals and funds and to the high-score table, the carried scrap
        /// banked, all saved.
        /// </summary>
        [Fact]
        public void ExtractionWinsTheRun()
        {
            Play(() =>
            {
                Put(LevelObjects.Drop("scrap"), 8, 1);
                LevelObjects.Extraction(null, 20);
            });
            Host.Walk(20);
            int entry = gm.score;
            GameObject chinook = Host.Named("extractionPoint").GetComponent<extractionPoint>().chinookObject;
            Sound siren = AudioManager.instance.sounds.First(sound => sound.name == "sos1");
            bool sirens = false, pods = false;
            int frame = 0;
            for (; frame < 1800 && !chinook.activeSelf; frame++)
            {
                Defend();
                sirens |= siren.source.isPlaying;
                pods |= Count<capsule1>() > 0;
                if (frame == 300) Assert.True(gm.score >= entry - 10, "+5 a blink against -10 a second");
            }
            Assert.InRange(frame / 60f, 13, 28);
            Assert.True(sirens && pods);
            for (int i = 0; i < 300 && !gm.isGameWon; i++) Defend();
            Input.SetButton("Fire1", false);
            Host.Frames(1);
            Assert.NotNull(Host.Named("gameWonPanel"));
            Assert.Equal(gm.score, gm.totalScore);
            Assert.Equal(gm.score, gm.extractedScore);
            Assert.Equal(gm.score, gm.highScores[0].score);
            Assert.Empty(MatsManager.instance.currentMats);
            Assert.Equal(1, Host.Named("gameWonCollectibles").transform.childCount);
            ScoresData scores = SaveSystem.LoadScores();
            Assert.Equal(gm.score, scores.extractedScore);
            Assert.Equal(gm.score, scores.highScoreScores[0]);
            LoadoutData loadout = SaveSystem.LoadLoadout();
            Assert.Equal(1, loadout.matsAmounts[Array.IndexOf(loadout.matsCodes, "scrap")]);
        }
    }
}
