using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// Job 14 of JOBS.md: every enemy fights and can be destroyed. Each test loads a small scene:
    /// ground from x -30 to 30, the player standing at x 0, and the enemies of the test (prefabs
    /// of Enemies, placed by their centre).
    /// </summary>
    public class EnemyTests : GameTest
    {
        static Vector3 At(string name) => Host.Named(name).transform.position;

        /// <summary>
        /// Starts the program, begins a run as Play does, and loads the test scene with what add
        /// makes; its objects have started.
        /// </summary>
        static void Arena(Action add)
        {
            Host.Boot();
            Host.Named("Play").GetComponent<buttons>().buttonPlay();
            SceneManager.Register("EnemyTest", () =>
            {
                Make.Ground(null, -30, 0, 60);
                Player.Create(0, 0);
                add();
            });
            SceneManager.LoadScene("EnemyTest");
            Host.Frames(2);
        }

        static GameObject Place(GameObject prefab, float x, float y) => Make.Place(prefab, null, x, y);

        /// <summary>The prefab of that Enemies property; "Capsule1" is the pod releasing a crate.</summary>
        static GameObject Prefab(string name) => name == "Capsule1" ? Enemies.Capsule1(Enemies.Crate1) : (GameObject)typeof(Enemies).GetProperty(name).GetValue(null);

        /// <summary>
        /// The player shoots a crate until it is gone: its score (x scoreGain 2), one more kill, its
        /// loot and its nine explosions.
        /// </summary>
        [Fact]
        public void AnEnemyShotUntilDestroyedScoresCountsDropsAndIsGone()
        {
            Arena(() => Place(Enemies.Crate1, 4, 0.7f));
            stats.instance.setStat("scoreGain", 1);
            int score = gm.score, kills = gm.enemiesKilled;
            GameObject crate = Host.Named("crate1");
            for (int i = 0; i < 300 && crate; i++)
            {
                Input.mousePosition = Camera.main.WorldToScreenPoint(crate.transform.position);
                Input.SetButton("Fire1", true);
                Host.Frames(1);
            }
            Input.SetButton("Fire1", false);
            Assert.False(crate);
            Assert.Equal(score + 2 * 20, gm.score);
            Assert.Equal(kills + 1, gm.enemiesKilled);
            Assert.NotNull(Host.Named("collectibleRnd(Clone)"));
            Assert.True(UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "explosion(Clone)") >= 9);
        }

        /// <summary>
        /// A shield takes a hit first (its share scaled by the weapon type, 0.75 for bullets) and
        /// passes only the overflow on; a part's damage goes to its main enemy's pool; hits heal the
        /// player by gloating; a destroyed enemy leaves its wreck.
        /// </summary>
        [Fact]
        public void ShieldsPartsLifestealAndWrecks()
        {
            Arena(() =>
            {
                Place(Enemies.Strider1, 20, 1);
                Place(Enemies.LaserTrebuchet1, -20, 0.75f);
                Place(Enemies.Tower1Laser, 25, 1);
            });
            enemyHP strider = Host.Named("strider1").GetComponent<enemyHP>();
            Assert.Equal(150, strider.damageEnemy(20));
            Assert.Equal(35, Host.Named("shield").GetComponent<enemyShield>().getShieldHealth());
            Assert.Equal(150 - (60 - 35), strider.damageEnemy(60));

            enemyHP arm = Host.Named("laserTrebuchet1").GetComponent<laserTrebuchet1>().arm.GetComponent<enemyHP>();
            Assert.Equal(170, arm.damageEnemy(30));
            Assert.Equal(170, Host.Named("laserTrebuchet1").GetComponent<enemyHP>().curHealth);

            player.GetComponent<playerHP>().setHP(-30);
            stats.instance.setStat("gloating", 0.5f);
            float hp = HP;
            enemyHP tower = Host.Named("tower1laser").GetComponent<enemyHP>();
            tower.damageEnemy(10);
            Assert.Equal(hp + 5, HP);
            tower.damageEnemy(500);
            Host.Seconds(0.3f);
            Assert.Null(Host.Named("tower1laser"));
            Assert.NotNull(Host.Named("wreck(Clone)"));
        }

        /// <summary>
        /// A shield comes back at full health after 5 s without hits: one that was only hit stays
        /// at full size meanwhile; a broken one shrinks away and grows back.
        /// </summary>
        [Fact]
        public void AShieldRefillsAfterFiveSecondsWithoutHits()
        {
            Arena(() => Place(Enemies.Strider1, 20, 1));
            enemyHP strider = Host.Named("strider1").GetComponent<enemyHP>();
            enemyShield shield = Host.Named("shield").GetComponent<enemyShield>();
            Host.Seconds(0.5f);
            strider.damageEnemy(20);
            float smallest = 1;
            for (int i = 0; i < 320; i++)
            {
                Host.Frames(1);
                smallest = Math.Min(smallest, shield.transform.localScale.x);
            }
            Assert.Equal((1f, 50f), (smallest, shield.getShieldHealth()));
            strider.damageEnemy(100);
            Host.Seconds(1);
            Assert.Equal(0, shield.transform.localScale.x);
            Host.Seconds(4.6f);
            Assert.Equal((1f, 50f), (shield.transform.localScale.x, shield.getShieldHealth()));
        }

        /// <summary>
        /// The transporter walking onto the next stretch of ground with the player right behind it,
        /// in its body probe, goes on: only the player's own contact hurts.
        /// </summary>
        [Fact]
        public void TheTransportersContactHurtsOnlyThePlayer()
        {
            Arena(() =>
            {
                Place(Enemies.Transporter, -1.55f, 0.74f);
                Make.Ground(null, -12.7f, 0, 10);
            });
            float start = HP;
            Host.Seconds(0.5f);
            Assert.Equal(start, HP);
            Assert.True(At("transporter").x < -3);
        }

        /// <summary>The heavy path block's enemySpawner brings back a killed enemy once the player has left it.</summary>
        [Fact]
        public void TheSpawnerRespawnsTheKilledOnesWhenThePlayerLeaves()
        {
            Arena(() => UnityEngine.Object.Instantiate(Enemies.PathBlocks()[3].block, new Vector3(-25, 0, 0), Quaternion.identity));
            Host.Named("strider1").GetComponent<enemyHP>().damageEnemy(1000);
            Host.Seconds(0.5f);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<strider1>());
            player.transform.position = new Vector3(-60, 1, 0);
            Host.Frames(3);
            strider1 back = Assert.Single(UnityEngine.Object.FindObjectsOfType<strider1>());
            Assert.InRange(back.transform.position.x, 11.5f, 12.5f);
        }

        /// <summary>Shooters, rockets, lasers, mines, contact and a falling pod: the player's HP drops within 10 s.</summary>
        [Theory]
        [InlineData("Tower1Shoot", 6, 0.75f)]
        [InlineData("Tower1Laser", 6, 1)]
        [InlineData("Tower2Shoot", -4, 5)]
        [InlineData("Tower3Shoot", -4, 5)]
        [InlineData("RotatingTower1", 6, 0.75f)]
        [InlineData("DroneHover1", 6, 3)]
        [InlineData("Hog1", 4, 0.5f)]
        [InlineData("Drone1", 3, 5)]
        [InlineData("Hornet1", 8, 1.4f)]
        [InlineData("Inspector1", 8, 1.15f)]
        [InlineData("Porcupine1", 4, 0.5f)]
        [InlineData("Strider1", 5, 1)]
        [InlineData("RocketBaseSilo1", 12, 1)]
        [InlineData("Mine1", 1, 4)]
        [InlineData("Harvester1", 6, 0.6f)]
        [InlineData("Transporter", 4, 0.75f)]
        [InlineData("Crawler1", 4, 0.5f)]
        [InlineData("Capsule1", 0.5f, 8)]
        public void ItsAttackReachesThePlayer(string name, float x, float y)
        {
            Arena(() => Place(Prefab(name), x, y));
            float start = HP;
            for (int i = 0; i < 600 && HP >= start; i++) Host.Frames(1);
            Assert.True(HP < start, name + " never hurt the player");
        }

        /// <summary>The crawler walks off the platform's left end, down its side and along its underside.</summary>
        [Fact]
        public void Crawler1GoesRoundTheEdge()
        {
            Arena(() =>
            {
                Make.Ground(null, 10, 5, 6, 1);
                Place(Enemies.Crawler1, 11, 5.5f);
            });
            Host.Seconds(2);
            Assert.Equal(180, Host.Named("crawler1").transform.eulerAngles.z, 1);
            Assert.InRange(At("crawler1").y, 3.4f, 3.6f);
            Assert.InRange(At("crawler1").x, 11, 16);
        }

        [Fact]
        public void DroneHover1BobsWithinItsHeightLimit()
        {
            Arena(() => Place(Enemies.DroneHover1, 20, 4));
            float low = 4, high = 4;
            for (int i = 0; i < 360; i++)
            {
                Host.Frames(1);
                low = Math.Min(low, At("droneHover1").y);
                high = Math.Max(high, At("droneHover1").y);
            }
            Assert.InRange(high, 4.5f, 4.52f);
            Assert.InRange(low, 3.48f, 3.5f);
        }

        /// <summary>Whichever way it starts, it turns at the wall and then waits in front of the player.</summary>
        [Fact]
        public void Neutral1TurnsAtWallsAndWaitsForThePlayer()
        {
            Arena(() =>
            {
                Make.Ground(null, 8, 1.5f, 1, 1.5f);
                Place(Enemies.Neutral1, 4, 0.4f);
            });
            Host.Seconds(3);
            float x = At("neutral1").x;
            Host.Seconds(1);
            Assert.Equal(x, At("neutral1").x);
            Assert.InRange(x, 1, 1.5f);
        }

        /// <summary>
        /// It comes over the player and its beam, pointing down, hurts the player below; held still,
        /// its beam misses the player 3 units to the side.
        /// </summary>
        [Fact]
        public void Ufo1FollowsThePlayerAndBeamsDown()
        {
            Arena(() => Place(Enemies.Ufo1, 8, 7));
            float start = HP;
            Host.Seconds(5);
            Assert.InRange(At("ufo1").x, -0.2f, 0.2f);
            Assert.True(HP < start);
            Host.Named("ufo1").GetComponent<ufo1>().enabled = false;
            player.transform.position += new Vector3(3, 0, 0);
            Host.Frames(1);
            float aside = HP;
            Host.Seconds(1);
            Assert.True(HP >= aside);
            Assert.NotNull(Host.Named("laserBeam"));
        }

        /// <summary>After its wait and half its charge both lasers fire, the falling one over the player's x.</summary>
        [Fact]
        public void LaserTrebuchet1FiresAtThePlayersPlace()
        {
            Arena(() => Place(Enemies.LaserTrebuchet1, 8, 0.75f));
            Host.Seconds(3);
            Assert.InRange(At("playerTarget").x, -0.1f, 0.1f);
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<laserDamage>().Length);
        }

        /// <summary>The spinning gun fires its two muzzles at once, the shots flying apart from the hub.</summary>
        [Fact]
        public void Windmill1FiresTwoOppositeShots()
        {
            Arena(() => Place(Enemies.Windmill1, 25, 5));
            Transform gun = Host.Named("windmill1").GetComponent<windmill1>().gun.transform;
            float turn = gun.eulerAngles.z;
            for (int i = 0; i < 240 && UnityEngine.Object.FindObjectsOfType<bullet>().Length < 2; i++) Host.Frames(1);
            Transform[] shots = UnityEngine.Object.FindObjectsOfType<bullet>().Select(b => b.transform).ToArray();
            float apart = Vector3.Distance(shots[0].position, shots[1].position);
            Host.Frames(6);
            Assert.True(Vector3.Distance((shots[0].position + shots[1].position) / 2, new Vector3(25, 5, 0)) < 0.05f);
            Assert.True(Vector3.Distance(shots[0].position, shots[1].position) > apart + 2.5f);
            Assert.NotEqual(turn, gun.eulerAngles.z);
        }

        /// <summary>Gun 1 sweeps 0 to 85 degrees and back over 2 s each way; gun 2 follows 85 degrees behind.</summary>
        [Fact]
        public void Lantern1SweepsItsGuns()
        {
            Arena(() => Place(Enemies.Lantern1, 20, 6));
            lantern1 lantern = Host.Named("lantern1").GetComponent<lantern1>();
            float low = 90, high = -90;
            for (int i = 0; i < 300; i++)
            {
                Host.Frames(1);
                float gun1 = Mathf.DeltaAngle(0, lantern.gun1.transform.localEulerAngles.z);
                Assert.InRange(Mathf.DeltaAngle(0, lantern.gun2.transform.localEulerAngles.z) - (gun1 - 85), -0.01f, 0.01f);
                low = Math.Min(low, gun1);
                high = Math.Max(high, gun1);
            }
            Assert.InRange(low, 0, 2);
            Assert.InRange(high, 83, 85.1f);
        }

        /// <summary>A crate falls until it stands on the ground, or on the player's head.</summary>
        [Fact]
        public void Crate1FallsOntoWhatIsBelow()
        {
            Arena(() =>
            {
                Place(Enemies.Crate1, 0, 6);
                Place(Enemies.Crate1, 5, 6);
            });
            Host.Seconds(1);
            float[] heights = UnityEngine.Object.FindObjectsOfType<crate1>().OrderBy(c => c.transform.position.x).Select(c => c.transform.position.y).ToArray();
            Assert.InRange(heights[0], 2.5f, 2.7f);
            Assert.InRange(heights[1], 0.5f, 0.7f);
        }

        /// <summary>The pod lands, opens and releases its inspector, which lands (within one fall step), and is gone.</summary>
        [Fact]
        public void Capsule1ReleasesItsEnemy()
        {
            Arena(() => Place(Enemies.Capsule1(Enemies.Inspector1), 10, 8));
            Host.Seconds(3);
            Assert.Null(Host.Named("capsule1"));
            Assert.InRange(At("inspector1(Clone)").y, 0.75f, 1.15f);
        }
    }
}
