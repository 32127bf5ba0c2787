using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The run's bookkeeping across the start, loot swaps and the way back to the menu (issue 5).</summary>
    public class BookkeepingTests : GameTest
    {

        static void Exit(string button)
        {
            Host.Seconds(0.35f);
            Host.Named(button).GetComponent<Button>().onClick.Invoke();
            Host.Frames(2);
        }

        [Fact]
        public void SavedScoresAndUnlocksAreLoadedWhenTheProgramStarts()
        {
            Host.Boot();
            gm.totalScore = 500;
            gm.SaveScores();
            weaponManager.instance.weapons[2].selectable = true;
            gm.SaveLoadout();

            Game.Boot();
            Host.Frames(1);

            Assert.Equal(500, gm.totalScore);
            Assert.True(weaponManager.instance.weapons[2].selectable);
        }

        /// <summary>A loot pick of another active item ends a running rampage or sprint.</summary>
        [Fact]
        public void SwappingTheActiveItemUndoesTheRunningBoost()
        {
            Host.Play();
            string[] rampage = { "fireRate", "shotAmount", "reloadSpeed", "crit", "gloating" };
            float[] before = rampage.Select(Stat).ToArray();
            float speed = Stat("movementSpeed");

            foreach (int item in new[] { 2, 0 })
            {
                gm.selectedActiveItem = item;
                Input.SetButton("Item", true);
                Host.Frames(3);
                Assert.True(item == 2 ? Stat("crit") > before[3] : Stat("movementSpeed") > speed);
                gm.toggleLootUI(true);
                closeLootUI card = Host.Named("lootButton1").GetComponent<closeLootUI>();
                (card.selectedItem, card.selectedWeapon, card.selectedActiveItem) = (null, -1, 4);
                Host.Seconds(0.35f);
                card.GetComponent<Button>().onClick.Invoke();
                Input.SetButton("Item", false);
                Host.Frames(2);
            }

            Assert.Equal(before, rampage.Select(Stat).ToArray());
            Assert.Equal(speed, Stat("movementSpeed"));
        }

        /// <summary>The game-over screen adds the run to the total; its exit adds it no more and lets time run.</summary>
        [Fact]
        public void AnEndedRunCountsOnceAndTheMenuRunsInTime()
        {
            Host.Play();
            int total = gm.totalScore;
            player.GetComponent<playerHP>().setHP(-1000, false);
            Host.Frames(2);
            int score = gm.score;
            Assert.Equal(0, Time.timeScale);

            Exit("buttonExitGameOver");

            Assert.True(Host.Named("Play"));
            Assert.Equal(total + score, gm.totalScore);
            Assert.Equal(1, Time.timeScale);
        }

        /// <summary>Exit from the pause menu still adds the unfinished run's score.</summary>
        [Fact]
        public void ExitFromThePauseMenuAddsTheRunOnce()
        {
            Host.Play();
            int total = gm.totalScore;
            Host.Press("Cancel");
            int score = gm.score;

            Exit("buttonExit");

            Assert.Equal(total + score, gm.totalScore);
            Assert.Equal(1, Time.timeScale);
        }
    }
}
