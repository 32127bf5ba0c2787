/*
 * Drives the player through simulated input and frame or second steps, then checks position,
 * camera, stats, ammo texts, score and the target's health. Play boots the menu and presses Play
 * until a player exists; Arena instead runs buttonPlay with a chosen weapon and loads a small
 * registered scene with ground, the player and a 10000-health enemy, then aims the mouse at it.
 * Climb and Hop measure jump height by sampling the player's y each frame and keeping the highest.
 * The class has no constructor, so each test starts its own program through Play or Arena.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The player's jobs (10 to 13 of JOBS.md): move and jump, aim, shoot, active items.</summary>
    public class PlayerTests : GameTest
    {

        static Vector3 At => player.transform.position;
        static float TargetHP => Host.Named("target").GetComponent<enemyHP>().curHealth;
        /// <summary>
        /// Counts every Transform whose name matches exactly, so spawned copies must be asked for
        /// with their "(Clone)" suffix.
        /// </summary>
        static int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

        static void Boot()
        {
            Host.Boot();
            Host.Frames(1);
        }

        /// <summary>Starts the program and presses Play: the run begins in LevelGenerated.</summary>
        static void Play()
        {
            Boot();
            Host.Named("Play").GetComponent<Button>().onClick.Invoke();
            // Waits at most 20 frames for the player to exist; if it never does, Settle still runs
            // and the test's later asserts fail instead.
            for (int i = 0; i < 20 && !player; i++) Host.Frames(1);
            Settle();
        }

        /// <summary>
        /// Starts the program, begins a run with that weapon as Play does, and loads a small arena:
        /// ground from x -20 to groundEnd, the player at x 0 and an enemy target at (targetX, 1).
        /// </summary>
        static void Arena(int weapon = 0, float targetX = 6, float groundEnd = 40)
        {
            Boot();
            // The weapon is set before buttonPlay so the run it starts carries that weapon into
            // the arena scene loaded afterwards.
            gm.selectedWeapon = weapon;
            Host.Named("Play").GetComponent<buttons>().buttonPlay();
            SceneManager.Register("PlayerArena", () =>
            {
                // The ground starts at x -20 and is 20 + groundEnd wide, so it ends at groundEnd:
                // 40 by default, or 3 to give an edge just right of the player.
                Make.Ground(null, -20, 0, 20 + groundEnd);
                Player.Create(0, 0);
                GameObject target = Make.Go("target", null, targetX, 1);
                target.tag = "Enemy";
                Make.Sprite(target);
                Make.Box(target, 1, 2);
                enemyHP hp = target.AddComponent<enemyHP>();
                hp.myGameManager = gm;
                // The large health keeps the target alive, so damage asserts read it as 10000
                // minus the hit.
                hp.health = 10000;
            });
            SceneManager.LoadScene("PlayerArena");
            Settle();
            // The screen point comes from the camera's position at this moment, so it is taken
            // after Settle; a later camera move shifts the world point aimed at.
            AimAt(targetX, 1);
        }

        /// <summary>Half a second for the new scene to settle before the test acts.</summary>
        static void Settle() => Host.Seconds(0.55f);

        static void AimAt(float x, float y) => Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));

        /// <summary>The height gained within that many frames.</summary>
        static float Climb(int frames)
        {
            // top starts at start, so a player who only falls gets 0, never a negative climb.
            float start = At.y, top = start;
            for (int i = 0; i < frames; i++)
            {
                Host.Frames(1);
                top = Math.Max(top, At.y);
            }
            return top - start;
        }

        /// <summary>Jump held for that many frames, then released: the height gained within the frames given.</summary>
        static float Hop(int held = 3, int frames = 10)
        {
            Input.SetButton("Jump", true);
            float start = At.y, gained = Climb(held);
            Input.SetButton("Jump", false);
            // Either the rise while held or the net rise after release counts, whichever is
            // larger; a player with no jump left who falls for the whole window returns a negative
            // value, which is what the Hop() <= 0 asserts rely on.
            return Math.Max(gained, At.y - start + Climb(frames - held));
        }

        [Fact]
        public void RunAccelerateStopAtTheWallJumpAndLandWithTheCameraFollowing()
        {
            Play();
            Vector3 start = At;
            float speed = Stat("movementSpeed");
            Input.SetAxis("Horizontal", 1);
            Host.Frames(6);
            // Thirty frames covering speed × 0.5 at full speed means a frame here is 1/60 s; six
            // frames are 0.1 s, and less than 30 % of full-speed distance shows the run still
            // accelerating.
            Assert.InRange(At.x - start.x, 0.01f, speed * 0.1f * 0.3f);
            Host.Frames(30);
            float x = At.x;
            Host.Frames(30);
            Assert.Equal(speed * 0.5f, At.x - x, 1);

            Input.SetAxis("Horizontal", -1);
            Host.Seconds(2);
            // The start block's wall ends at x 0: the left probe (0.6 from the centre) stops the run.
            Assert.InRange(At.x, 0.3f, 0.6f);
            Input.SetAxis("Horizontal", 0);
            // The camera's x stays within 0.5 of the player after it stops.
            Assert.InRange(Camera.main.transform.position.x - At.x, -0.5f, 0.5f);

            // Held: jumpHeight 22 falling to 0 over 0.3 s lifts the player about 3.
            Assert.InRange(Hop(30, 40), 2.9f, 3.5f);
            Host.Seconds(1);
            // After landing the player is back within 0.4 below or 0.1 above the start height,
            // with the camera 2.5 to 3.5 above.
            Assert.InRange(At.y, start.y - 0.4f, start.y + 0.1f);
            Assert.InRange(Camera.main.transform.position.y - At.y, 2.5f, 3.5f);
        }

        [Fact]
        public void ReleaseCutsTheJumpInModeZeroWhereTheDoubleJumpComesWhileFallingAndModeOneDoubleJumpsWhileRising()
        {
            Arena();
            float full = Hop(30, 40);
            Host.Seconds(1);
            float tap = Hop(3, 10);
            // A 3-frame tap must fall more than 1.5 short of the held jump; the next Hop is the
            // double jump, the third finds none left.
            Assert.True(tap < full - 1.5f, $"{tap} {full}");
            Assert.True(Hop(3, 10) > 0.5f);
            Assert.True(Hop(3, 10) <= 0);

            Host.Seconds(1);
            gm.JumpMode = 1;
            // With precision 1 the heights are compared rounded to one decimal: in mode 1 a tap
            // rises as high as the held jump.
            Assert.Equal(full, Hop(3, 40), 1);
            Host.Seconds(1);
            // The short hop leaves the player rising, so the next press is a double jump during
            // the rise, gaining more than 2.5.
            Hop(3, 8);
            Assert.True(Hop(3, 30) > 2.5f);
            Assert.True(Hop(3, 10) <= 0);
        }

        [Fact]
        public void AJumpPressedJustBeforeLandingOrJustAfterLeavingAnEdgeStillJumps()
        {
            Arena(targetX: -10, groundEnd: 3);
            Hop();
            Hop();
            while (At.y > 1.8f) Host.Frames(1);
            Host.Press("Jump");
            Assert.True(Climb(30) > 1);

            Host.Seconds(1);
            playerTrigger feet = Host.Named("triggerBot").GetComponent<playerTrigger>();
            Input.SetAxis("Horizontal", 1);
            while (feet.bCollided) Host.Frames(1);
            // In the 0.1 s grace this is a ground jump, so the double jump is still there.
            Assert.True(Hop() > 0.5f);
            Assert.True(Hop() > 0.5f);
            Assert.True(Hop() <= 0);
        }

        [Fact]
        public void AimTurnsTheArmAndTheFacingByMouseAimStickOrMoveStickWithTheCrosshairOnSticks()
        {
            Play();
            Transform arm = Host.Named("arm").transform;
            var facing = player.GetComponent<playerdirection>();
            GameObject crosshair = Host.Named("crossHair").GetComponent<gamepadCrossHair>().container;
            void Aim(float x, float y, bool right)
            {
                Host.Frames(1);
                // The arm's right vector dotted with the unit aim direction must exceed 0.99,
                // within about 8 degrees of the aim.
                Assert.True((arm.right.x * x + arm.right.y * y) / Math.Sqrt(x * x + y * y) > 0.99, $"{arm.right}");
                Assert.Equal(right, facing.bRight);
            }

            AimAt(At.x - 5, At.y + 5);
            Aim(-1, 1, false);
            Assert.False(crosshair.activeSelf);

            // Mode 1 aims with the aim stick and shows the crosshair; mode 2 aims with the move
            // stick.
            gm.AimMode = 1;
            Input.SetAxis("AimHorizontal", 1);
            Input.SetAxis("AimVertical", 1);
            Aim(1, 1, true);
            Assert.True(crosshair.activeSelf);
            Input.SetAxis("AimHorizontal", -1);
            Input.SetAxis("AimVertical", 0);
            Aim(-1, 0, false);

            gm.AimMode = 2;
            Input.SetAxis("Vertical", -1);
            // Aiming straight down keeps the facing left from the previous aim.
            Aim(0, -1, false);
            Assert.True(crosshair.activeSelf);
        }

        /// <summary>
        /// Fire held, aimed at the target: the weapon's projectile appears and its first hit takes
        /// (base + the type's flat bonus) x the type's boost x scale off the target's health.
        /// </summary>
        [Theory]
        [InlineData(0, "playerBullet", "bullet", 10, 1)]
        [InlineData(1, "flame", "pyro", 4, 1)] // 20 spread over 5 flames
        [InlineData(2, "playerRocket", "pyro", 40, 1)]
        [InlineData(3, "grenade", "pyro", 35, 1)]
        [InlineData(4, "laserBolt", "laser", 8, 1)]
        [InlineData(5, "rayLaser", "laser", 200, 0.1f / 20)] // x fireRate 0.1, a twentieth per 0.05 s tick
        [InlineData(6, "heatBolt", "laser", 10, 1)]
        [InlineData(7, "chargedBolt", "laser", 60, 1)] // after a 1 s charge
        public void EachWeaponFiresItsProjectileAtTheAimAndHurtsTheEnemy(int weapon, string projectile, string kind, float damage, float scale)
        {
            Arena(weapon);
            bool seen = false;
            Input.SetButton("Fire1", true);
            // Fire stays held up to 180 frames or until the target is first hurt; seen records
            // whether the projectile existed on any frame.
            for (int i = 0; i < 180 && TargetHP == 10000; i++)
            {
                Host.Frames(1);
                seen |= Host.Named(projectile + "(Clone)") != null;
            }
            Assert.True(seen);
            // For weapon 0: 10000 − (10 + bulletDmg) × bulletDmgBoost; for the ray laser the base
            // 200 is scaled by 0.005, giving 1 × boost per tick before bonuses.
            Assert.Equal(10000 - (damage + Stat(kind + "Dmg")) * Stat(kind + "DmgBoost") * scale, TargetHP, 3);
            Assert.True(gm.shotsFired > 0);
        }

        [Fact]
        public void TheDefaultWeaponFiresASalvoOfCritsAndItsRecoilPushesThePlayerBack()
        {
            Arena();
            stats.instance.setStat("shotAmount", 1);
            stats.instance.setStat("crit", 1);
            float x = At.x;
            Host.Press("Fire1");
            // shotAmount 1 adds a second bullet to the salvo, while shotsFired still counts one
            // shot.
            Assert.Equal(2, Count("playerBullet(Clone)"));
            Assert.Equal(new Color(1, 0.7f, 0.7f, 1), Host.Named("playerBullet(Clone)").GetComponent<SpriteRenderer>().color);
            Assert.Equal(1, gm.shotsFired);
            Host.Seconds(0.5f);
            // Recoil 3 against the aim, fading over 0.1 s.
            Assert.InRange(x - At.x, 0.05f, 0.2f);
            // Two bullets, each a crit doubling 10 + bulletDmg.
            Assert.Equal(10000 - 2 * 2 * (10 + Stat("bulletDmg")), TargetHP, 3);
        }

        [Fact]
        public void ReloadByHandOrOnAnEmptyMagazineRefillsItForItsScoreAndTheAmmoTextsFollow()
        {
            Arena();
            int score = gm.score;
            Host.Press("Reload");
            // Reloading a full magazine changes nothing and costs no score.
            Assert.Equal(("12", "12", score), (Text("currentAmmo"), Text("maxAmmo"), gm.score));
            Host.Press("Fire1");
            Assert.Equal("11", Text("currentAmmo"));
            Host.Press("Reload");
            // Reloading after one shot empties the display to 0 and loads for a second, costing 10
            // score.
            Assert.Equal("0", Text("currentAmmo"));
            Assert.True(gm.isLoading);
            Host.Seconds(1);
            Assert.Equal(("12", score - 10, false), (Text("currentAmmo"), gm.score, gm.isLoading));

            Input.SetButton("Fire1", true);
            while (Text("currentAmmo") != "0") Host.Frames(1);
            Input.SetButton("Fire1", false);
            // One earlier shot plus the twelve that emptied the magazine; the empty magazine then
            // reloads by itself and shows the crosshair's reload sign.
            Assert.Equal(13, gm.shotsFired);
            Host.Frames(2);
            Assert.True(Host.Named("crossHair").GetComponent<gamepadCrossHair>().reloading.activeSelf);
            Host.Seconds(1);
            Assert.Equal(("12", score - 20), (Text("currentAmmo"), gm.score));
        }

        [Fact]
        public void TheOverheatingLaserHeatsWithEachShotAndLocksUntilItHasCooled()
        {
            Arena(6);
            Host.Press("Reload");
            // On this weapon currentAmmo shows heat.
            Assert.Equal("0", Text("currentAmmo"));
            Input.SetButton("Fire1", true);
            // Firing continues until the weapon locks at 90 to 100 heat; a second later no shot
            // has fired and heat is 50 to 80, and after 2.5 s more the still-held trigger fires
            // again.
            for (int i = 0; i < 300 && !gm.isLoading; i++) Host.Frames(1);
            Assert.InRange(int.Parse(Text("currentAmmo")), 90, 100);
            int shots = gm.shotsFired;
            Host.Seconds(1);
            Assert.Equal(shots, gm.shotsFired);
            Assert.InRange(int.Parse(Text("currentAmmo")), 50, 80);
            Host.Seconds(2.5f);
            Assert.False(gm.isLoading);
            Assert.True(gm.shotsFired > shots);
        }

        [Fact]
        public void TheChargingLaserFiresOnlyOnAFullChargeAndLosesTheChargeWhenReleased()
        {
            Arena(7);
            Input.SetButton("Fire1", true);
            Host.Seconds(0.5f);
            int charge = int.Parse(Text("currentAmmo"));
            Assert.InRange(charge, 6, 8);
            Assert.True(Host.Named("chargingGlow").GetComponent<SpriteRenderer>().color.a > 0.2f);
            Assert.True(Sound("laser-charge-player").isPlaying);
            Input.SetButton("Fire1", false);
            Host.Seconds(0.25f);
            // Released, the charge drains: lower after 0.25 s, 0 after 0.75 s, with no shot fired.
            Assert.InRange(int.Parse(Text("currentAmmo")), 1, charge - 1);
            Host.Seconds(0.5f);
            Assert.Equal(("0", 0), (Text("currentAmmo"), gm.shotsFired));
            Assert.False(Sound("laser-charge-player").isPlaying);
            Input.SetButton("Fire1", true);
            Host.Seconds(1.1f);
            Assert.Equal(1, gm.shotsFired);
        }

        [Fact]
        public void NothingMovesOrFiresWhileControlsAreLockedOrPausedOrWhenAimingAtThePlayerItself()
        {
            Arena();
            float x = At.x;
            Input.SetAxis("Horizontal", 1);
            Input.SetButton("Fire1", true);
            gm.lockPlayerControls = true;
            Host.Press("Jump");
            Host.Seconds(0.5f);
            gm.lockPlayerControls = false;
            gm.isPaused = true;
            Host.Press("Jump");
            Host.Seconds(0.5f);
            // Neither the lock nor the pause let the player move, jump from y 1 or fire.
            Assert.Equal((x, 1f, 0), (At.x, At.y, gm.shotsFired));

            gm.isPaused = false;
            Input.SetAxis("Horizontal", 0);
            // Aiming 0.5 from the player's own centre fires nothing; aiming back at the target
            // fires within two frames.
            AimAt(At.x + 0.5f, At.y);
            Host.Seconds(0.5f);
            Assert.Equal(0, gm.shotsFired);
            AimAt(6, 1);
            Host.Frames(2);
            Assert.Equal(1, gm.shotsFired);
        }

        [Fact]
        public void APushMovesThePlayerAndFadesOutInHalfASecond()
        {
            Arena();
            player.GetComponent<playercontroller>().pushPlayer(new Vector3(-10, 0, 0));
            Host.Seconds(0.6f);
            float x = At.x;
            // 10 fading linearly to 0 over 0.5 s: 2.5 in all.
            Assert.InRange(x, -2.8f, -2.2f);
            Host.Seconds(0.5f);
            Assert.Equal(x, At.x);
        }

        [Fact]
        public void EachActiveItemActsOnTheItemButtonAndItsBarShowsTheCooldown()
        {
            Arena(targetX: 12);
            activeItemBar bar = Host.Named("activeItemBar").GetComponent<activeItemBar>();
            void Use(int item)
            {
                // As a picked loot item does: the old item ends, the new one is selected.
                player.GetComponent<activateItem>().newActiveItem();
                gm.selectedActiveItem = item;
                Host.Press("Item");
            }

            // 0 sprint: +40 % speed while held, the bar drains over 3 s and refills over 8 s.
            float speed = Stat("movementSpeed");
            Input.SetButton("Item", true);
            Host.Seconds(1.5f);
            Assert.Equal(speed * 1.4f, Stat("movementSpeed"), 3);
            Assert.InRange(bar.getBar(), 0.45f, 0.55f);
            Input.SetButton("Item", false);
            Host.Seconds(2);
            Assert.Equal(speed, Stat("movementSpeed"), 3);
            // 0.5 left after draining, plus 2 s of an 8 s refill is 0.25: 0.75.
            Assert.InRange(bar.getBar(), 0.7f, 0.8f);

            int score = gm.score;
            Use(1);
            Assert.Equal(score + 5000, gm.score);
            Assert.InRange(bar.getBar(), 0, 0.01f);
            Host.Seconds(15);
            // Empty after use and half full after 15 s.
            Assert.InRange(bar.getBar(), 0.45f, 0.55f);

            Use(2);
            Assert.Equal(1.2f, Stat("fireRate"), 3);
            Host.Seconds(5);
            Assert.InRange(bar.getBar(), 0.45f, 0.55f);
            Host.Seconds(5.5f);
            // fireRate is 1.2 until somewhere between 5 and 10.5 s, then back to 1.
            Assert.Equal(1, Stat("fireRate"), 3);

            Use(3);
            Host.Frames(5);
            Assert.True(Host.Named("impactGrenade(Clone)").transform.position.x > At.x + 1);
            Assert.InRange(bar.getBar(), 0, 0.02f);
            Host.Seconds(1.5f);
            // The grenade thrown right reaches the target at x 12 for 100 base pyro damage.
            Assert.Equal(10000 - (100 + Stat("pyroDmg")) * Stat("pyroDmgBoost"), TargetHP, 3);

            playerHP hp = player.GetComponent<playerHP>();
            hp.setHP(-45);
            float before = hp.getHP();
            Use(4);
            // After setHP(-45), item 4 raises HP by 40 to 40.5 at once and empties the bar.
            Assert.InRange(hp.getHP() - before, 40, 40.5f);
            Assert.InRange(bar.getBar(), 0, 0.01f);
        }
    }
}
