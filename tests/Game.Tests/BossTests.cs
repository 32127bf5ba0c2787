using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
    /// <summary>Job 15: the bosses in their arenas (Bosses.*Block), each fought in a scene of its own.</summary>
    public class BossTests : GameTest
    {
        static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
        static enemyHP Health(string name) => Host.Named(name).GetComponent<enemyHP>();

        /// <summary>Sets a boss script's private fields, as its own random roll would, to start the action under test.</summary>
        static void Set(object script, params (string field, object value)[] fields)
        {
            foreach ((string field, object value) in fields) script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
        }

        static bool Open(string name)
        {
            gate door = Host.Named(name).GetComponent<gate>();
            return door.animator.GetBool("open") && !door.thisCollider.enabled;
        }

        /// <summary>
        /// Starts the program, loads a scene with the boss block at the origin and the player (200
        /// HP, so that fights last) on ground before it, then walks in to x (or until the controls
        /// lock), past the trigger that closes the entry gate.
        /// </summary>
        static void Enter(Func<GameObject> block, float x = 6)
        {
            Host.Boot();
            stats.instance.setStat("maxHP", 150);
            gm.playerHP = 200;
            SceneManager.Register("BossTest", () =>
            {
                Make.Ground(null, -10, 0, 10);
                Player.Create(-3, 0);
                Make.Place(block(), null, 0, 0);
            });
            SceneManager.LoadScene("BossTest");
            Host.Frames(2);
            Assert.Empty(gm.tooltips);
            Input.SetAxis("Horizontal", 1);
            for (int i = 0; i < 120 && player.transform.position.x < x && !gm.lockPlayerControls; i++) Host.Frames(1);
            Input.SetAxis("Horizontal", 0);
        }

        /// <summary>
        /// Plays that long in frames of 0.05 s, or until the player is hit if untilHit; true if
        /// the player was hit or an enemy shot, rocket or laser was out meanwhile.
        /// </summary>
        static bool Fight(float seconds, bool untilHit = false)
        {
            bool attacked = false;
            float hp = HP;
            for (float t = 0; t < seconds && !(untilHit && HP < hp); t += 0.05f)
            {
                Host.Frames(1, 0.05f);
                attacked |= HP < hp || All<bullet>().Any(b => b.shooterTag == "Enemy") || All<rocket>().Any(r => r.shooterTag == "Enemy") || All<laser>().Any(l => l.bStartShooting);
            }
            return attacked;
        }

        /// <summary>
        /// The bosses whose gates wait for them: in the arena the entry gate closes behind the
        /// player, the boss shows its tooltip and attacks (the player is hit, or its shots, rockets
        /// or lasers are out); destroyed, it is gone with its parts, its core drops and both gates open.
        /// </summary>
        [Theory]
        [InlineData("hivemind1", "Boss Hive Mind")]
        [InlineData("paladin1", "Boss Paladin")]
        [InlineData("queen1", "Boss Queen")]
        [InlineData("railblazer1", "Boss Railblazer")]
        [InlineData("shover1", "Boss Shover")]
        [InlineData("star1", "Boss Star")]
        public void BossAttacksAndItsDeathOpensTheGates(string boss, string tooltip)
        {
            Enter(() => (GameObject)typeof(Bosses).GetProperty(char.ToUpper(boss[0]) + boss.Substring(1) + "Block").GetValue(null));
            Assert.False(Open("gate1"));
            Assert.False(Open("gate2"));
            Assert.True(Fight(6, true));
            Assert.Equal(new[] { tooltip }, gm.tooltips);

            Health(boss).damageEnemy(Health(boss).health);
            Fight(1);
            Assert.Null(Host.Named(boss));
            Assert.Null(Host.Named("tower1"));
            Assert.True(All<collectible>().Any(c => c.type == "core") || MatsManager.instance.currentMats.Any(m => m.code == "core"));
            Assert.True(Open("gate1"));
            Assert.True(Open("gate2"));
        }

        /// <summary>
        /// acu1: each of its three towers unlocks its attack once hit (laser sweep, rocket rain,
        /// spheres); with all towers down it calls the battleship 5 s later, which brings its two
        /// gun towers; the battleship destroyed, both gates open.
        /// </summary>
        [Fact]
        public void Acu1TowersUnlockItsAttacksThenTheBattleshipsDeathOpensTheGates()
        {
            Enter(() => Bosses.Acu1Block, 18);
            acuTower1[] towers = All<acuTower1>();
            Assert.Equal(3, towers.Length);
            Assert.False(Fight(1));
            Assert.Equal(new[] { "Boss Area Control Uplink" }, gm.tooltips);

            foreach (acuTower1 tower in towers) tower.GetComponent<enemyHP>().damageEnemy(1);
            Fight(0.5f);
            Assert.True(Host.Named("laserTarget1").GetComponentInChildren<laser>().bStartShooting);
            Assert.NotEmpty(All<rocket>());
            Assert.Single(All<acuSphere1>());

            foreach (acuTower1 tower in towers) tower.GetComponent<enemyHP>().damageEnemy(300);
            Fight(4.5f);
            Assert.Empty(All<battleship1>());
            Fight(1);
            battleship1 ship = Assert.Single(All<battleship1>());
            Assert.Equal(new[] { "Boss Area Control Uplink", "Requesting Support", "Boss Battleship" }, gm.tooltips);
            Fight(2);
            Assert.Equal(2, All<battleshiptower1>().Count(t => t.active));
            Assert.False(Open("gate2"));

            ship.GetComponent<enemyHP>().damageEnemy(1000);
            Fight(1);
            Assert.True(Open("gate1"));
            Assert.True(Open("gate2"));
        }

        /// <summary>
        /// stars1: a star2 appears over each placeholder 7.5 s apart, fades in, then attacks; only
        /// the last keeps its core; the gates open once all three are destroyed, not before.
        /// </summary>
        [Fact]
        public void Stars1SpawnsThreeStarsAndOpensTheGatesWhenAllAreGone()
        {
            Enter(() => Bosses.Stars1Block);
            Fight(7);
            Assert.Empty(All<star2>());
            Assert.Equal(new[] { "Boss Stars" }, gm.tooltips);
            for (int i = 0; i < 3; i++)
            {
                Fight(1);
                star2 star = Assert.Single(All<star2>());
                Assert.True(star.active);
                Assert.True(Fight(1));
                Assert.Equal(i == 2, star.GetComponent<dropLoot>().core != null);
                Assert.False(Open("gate2"));
                star.GetComponent<enemyHP>().damageEnemy(1000);
                Fight(6);
            }
            Assert.True(Open("gate1"));
            Assert.True(Open("gate2"));
        }

        /// <summary>hivemind1 destroys towers[2], then [1], then [0] as its health falls below 1000, 500 and 50; one hit may take two.</summary>
        [Fact]
        public void HivemindTowersFallAsItsHealthCrossesTheThresholds()
        {
            Enter(() => Bosses.Hivemind1Block);
            enemyHP mind = Health("hivemind1");
            mind.damageEnemy(499);
            Fight(0.5f);
            Assert.True(Host.Named("tower1") && Host.Named("tower2") && Host.Named("tower3"));
            mind.damageEnemy(2);
            Fight(0.5f);
            Assert.True(Host.Named("tower1") && Host.Named("tower2") && !Host.Named("tower3"));
            mind.damageEnemy(990);
            Fight(0.5f);
            Assert.True(!Host.Named("tower1") && !Host.Named("tower2") && Host.Named("hivemind1"));
        }

        /// <summary>
        /// shover1activate shows the shover as the player enters and locks the controls while it
        /// drops in; its landing releases them, then it chases, pushes and fires rocket volleys.
        /// </summary>
        [Fact]
        public void ShoverLocksTheControlsUntilItLandsThenFiresVolleys()
        {
            Enter(() => Bosses.Shover1Block);
            Assert.True(gm.lockPlayerControls);
            GameObject shover = Host.Named("shover1");
            Assert.True(shover.transform.position.y > 5);
            Fight(1);
            Assert.False(gm.lockPlayerControls);
            Assert.True(shover.transform.position.y < 2.5f);
            Input.SetAxis("Horizontal", 1);
            Assert.True(Fight(4, true) && !All<rocket>().Any());
            Input.SetAxis("Horizontal", 0);
            Assert.True(Fight(5) && All<rocket>().Length > 1);

            // Destroyed, it no longer turns to face the player on its other side.
            float facing = shover.transform.localScale.x;
            Health("shover1").damageEnemy(Health("shover1").health);
            player.transform.position = new Vector3(shover.transform.position.x - 8 * facing, player.transform.position.y, 0);
            Host.Frames(3);
            Assert.Equal(facing, shover.transform.localScale.x);
        }

        /// <summary>
        /// battleship1 lands once both its gun towers are down and, 8 s later, flies on from rest:
        /// it does not replay the speeds it had before the landing, with the player far to its right.
        /// </summary>
        [Fact]
        public void TheBattleshipFliesOnFromRestAfterItsLanding()
        {
            Enter(() => Bosses.Acu1Block, 18);
            foreach (acuTower1 tower in All<acuTower1>()) tower.GetComponent<enemyHP>().damageEnemy(300);
            Fight(8);
            Transform ship = Assert.Single(All<battleship1>()).transform;
            player.transform.position = new Vector3(ship.position.x + 20, player.transform.position.y, 0);
            Fight(1);
            foreach (battleshiptower1 tower in All<battleshiptower1>()) tower.GetComponent<enemyHP>().damageEnemy(1000);
            Fight(1.5f);
            player.transform.position = new Vector3(ship.position.x, player.transform.position.y, 0);
            Fight(6.5f);
            float x = ship.position.x;
            Fight(0.7f);
            Assert.InRange(ship.position.x - x, -0.5f, 0.5f);
        }

        /// <summary>
        /// paladin1 charging from edge to edge turns once when its ledge probe reports an edge, and
        /// not again for 0.5 s while the probe still reports it; only the player's contact hurts.
        /// </summary>
        [Fact]
        public void PaladinTurnsOnceAtAnEdge()
        {
            Enter(() => Bosses.Paladin1Block);
            paladin1 paladin = Host.Named("paladin1").GetComponent<paladin1>();
            Set(paladin, ("newAction", false), ("action", 1), ("directionCount", 0), ("timer", 0f), ("bTurn", false));
            paladin.groundCheck.GetComponent<groundCheck>().bTurn = true;
            float facing = paladin.transform.localScale.x;
            int turns = 0;
            for (int i = 0; i < 20; i++)
            {
                Host.Frames(1);
                if (paladin.transform.localScale.x != facing) turns++;
                facing = paladin.transform.localScale.x;
            }
            Assert.Equal(1, turns);

            // With the player in the front probe, a contact with anything else (the floor, pressed
            // into here) neither hurts nor throws.
            paladin.frontCheck.GetComponent<frontCheck>().bPlayer = true;
            paladin.transform.position += Vector3.down * 0.2f;
            float hp = HP;
            Host.Frames(1);
            Assert.Equal(hp, HP);
        }

        /// <summary>
        /// paladin1 repositioning to an edge ends the move there, and the next action starts
        /// afresh: a charge at the player then runs instead of standing still.
        /// </summary>
        [Fact]
        public void PaladinsRepositionEndsAtAnEdgeAndTheNextActionStartsAfresh()
        {
            Enter(() => Bosses.Paladin1Block);
            paladin1 paladin = Host.Named("paladin1").GetComponent<paladin1>();
            groundCheck edge = paladin.groundCheck.GetComponent<groundCheck>();
            Set(paladin, ("newAction", false), ("action", 2), ("directionCount", 0), ("timer", 0f), ("bTurn", false));
            Host.Frames(2);
            edge.bTurn = true;
            Host.Frames(1);
            edge.bTurn = false;
            Set(paladin, ("newAction", false), ("action", 5));
            float x = paladin.transform.position.x;
            Fight(0.9f);
            Assert.True(Mathf.Abs(paladin.transform.position.x - x) > 1);
        }

        /// <summary>
        /// star1 and stars1's star2 repeat a bullet pattern as often as rolled (set here): every
        /// direction 3 times, 4 shots 0.75 s apart; the cycle twice, 4 shots over 0.6 s, again 1.5 s
        /// later; a diagonal pair 3 times, 0.5 s apart.
        /// </summary>
        [Theory]
        [InlineData("Star1Block", 0, 3, 12)]
        [InlineData("Star1Block", 2, 2, 8)]
        [InlineData("Stars1Block", 0, 3, 12)]
        [InlineData("Stars1Block", 2, 2, 8)]
        [InlineData("Star1Block", 6, 3, 6)]
        [InlineData("Stars1Block", 6, 3, 6)]
        public void StarsRepeatTheirBulletPatternAsOftenAsRolled(string block, int action, int repetitions, int shots)
        {
            Enter(() => (GameObject)typeof(Bosses).GetProperty(block).GetValue(null));
            if (block == "Stars1Block") Fight(8);
            MonoBehaviour star = All<star1>().FirstOrDefault() ?? (MonoBehaviour)All<star2>().Single();
            Set(star, ("bNewAction", false), ("action", action), ("repetitionsMax", repetitions), ("repetitionsCount", 0), ("timer", 0f), ("internAction", 0));
            HashSet<bullet> before = All<bullet>().ToHashSet(), fired = new HashSet<bullet>();
            FieldInfo over = star.GetType().GetField("bNewAction", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 80 && !(bool)over.GetValue(star); i++)
            {
                Host.Frames(1, 0.05f);
                fired.UnionWith(All<bullet>().Where(b => !before.Contains(b)));
            }
            Assert.Equal(shots, fired.Count);
        }

        /// <summary>
        /// paladin1 below a third of its health turns to phase 2 at its next action: the gun is put
        /// away and its second sprite shows; its heal (5 every 0.5 s) brings it back to a third, no
        /// further.
        /// </summary>
        [Fact]
        public void PaladinTurnsToPhaseTwoAtAThirdOfItsHealthAndHealsBackToIt()
        {
            Enter(() => Bosses.Paladin1Block);
            enemyHP paladin = Health("paladin1");
            paladin.damageEnemy(650);
            for (int i = 0; i < 60 && paladin.curHealth < 300; i++) Fight(0.5f);
            Assert.False(paladin.GetComponent<paladin1>().gun.activeSelf);
            Assert.Equal("paladin2", paladin.GetComponent<SpriteRenderer>().sprite.name);
            Fight(2);
            Assert.Equal(300, paladin.curHealth);
        }

        /// <summary>
        /// queen1 drops queen1Child, which shoots down both sides and explodes when the player
        /// touches it (put on it, as a jump would), 20 damage in its blast.
        /// </summary>
        [Fact]
        public void QueenDropsChildrenThatShootAndExplodeAtThePlayer()
        {
            Enter(() => Bosses.Queen1Block);
            for (int i = 0; i < 200 && All<queen1Child>().Length == 0; i++) Fight(0.05f);
            queen1Child child = All<queen1Child>().Single();
            bool shot = false;
            for (int i = 0; i < 70; i++)
            {
                Fight(0.05f);
                shot |= All<bullet>().Count(b => Vector3.Distance(b.transform.position, child.transform.position) < 1.5f) == 2;
            }
            Assert.True(shot);
            float hp = HP;
            player.transform.position = child.transform.position;
            Host.Frames(2, 0.05f);
            Assert.False(child);
            Assert.True(HP <= hp - 20);
        }

        /// <summary>star1 drops a capsule from 50 above every 10 s; landed, it lets out its enemy.</summary>
        [Fact]
        public void Star1DropsCapsulesThatLetOutEnemies()
        {
            Enter(() => Bosses.Star1Block);
            Fight(9.5f);
            Assert.Empty(All<capsule1>());
            Fight(1);
            Assert.NotEmpty(All<capsule1>());
            // The player in a side probe while a pod lands (on ground put under it here): only the
            // player's own contact hurts, and nothing throws.
            foreach (capsule1 pod in All<capsule1>())
            {
                pod.leftCheck.GetComponent<fallCheck>().bPlayer = true;
                Make.Ground(null, pod.transform.position.x - 1, pod.transform.position.y, 2, 1);
            }
            Fight(4);
            Assert.Empty(All<capsule1>());
            Assert.NotEmpty(All<inspector1>());
        }
    }
}
