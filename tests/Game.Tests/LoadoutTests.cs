using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// Loadout, unlocks and the depot (jobs 3, 4 and 5 of JOBS.md) from the main menu, driven as a
    /// player would; no script may throw along the way.
    /// </summary>
    public class LoadoutTests : GameTest
    {
        public LoadoutTests()
        {
            Host.Boot();
            Host.Frames(1);
        }



        /// <summary>Clicks the button, then lets a frame pass (new rows start, old ones go).</summary>
        static void Click(string name) => Click(Host.Named(name));

        static void Click(GameObject button)
        {
            button.GetComponent<Button>().onClick.Invoke();
            Host.Frames(1);
        }


        /// <summary>A button's label or a row's first text.</summary>
        static string Label(GameObject row, int child = 0) => row.transform.GetChild(child).GetComponent<TextMeshProUGUI>().text;

        static GameObject[] Rows(string content) => Host.Named(content).transform.Cast<Transform>().Select(t => t.gameObject).ToArray();

        /// <summary>A material row's name, amount and price.</summary>
        static string[] Mat(GameObject row) => new[] { Label(row), Label(row.transform.GetChild(1).gameObject), Label(row.transform.GetChild(1).gameObject, 1) };

        /// <summary>The program starts again on the same data folder.</summary>
        static void Restart()
        {
            Game.Boot();
            Host.Frames(1);
        }

        static string[] Menu => new[] { "Weapon", "ActiveItem", "Class", "Gloves", "Boots", "Equipment" }.Select(c => Label(Host.Named("Loadout" + c))).ToArray();

        [Fact]
        public void AChoiceInTheOverlayShowsIsSavedAndArmsTheNextRun()
        {
            Click("Loadout");
            Assert.Equal(new[] { "Pistol", "Sprint", "Soldier", "Work Gloves", "Sneakers", "Medkit" }, Menu);

            Click("LoadoutWeapon");
            GameObject[] rows = Rows("OverlayListContent");
            Assert.Equal("Choose Weapon", Text("OverlayTitle"));
            Assert.Equal(new[] { "Pistol", "Flamethrower", "Rocket launcher" }, rows.Take(3).Select(r => Label(r)));
            Assert.Equal(new[] { false, false, true, true, true, true, true, true }, rows.Select(r => r.GetComponent<menuItems>().disabled));
            Assert.True(rows[0].GetComponent<menuItems>().selected);
            Click(rows[1]);
            Assert.Equal(1, gm.selectedWeapon);
            Assert.StartsWith("Flamethrower\n\nShort range stream of fire.\n\nDamage: 20", Text("OverlayDetail"));
            Click("OverlayBack");
            Assert.Equal("Flamethrower", Label(Host.Named("LoadoutWeapon")));
            Click("LoadoutActiveItem");
            Click(Rows("OverlayListContent")[3]);
            Click("OverlayBack");
            Assert.Equal(new[] { "Flamethrower", "Impact Grenade", "Soldier", "Work Gloves", "Sneakers", "Medkit" }, Menu);

            // Saved with the choice: after a restart the run carries the flamethrower and throws a grenade.
            Restart();
            Click("Loadout");
            Assert.Equal(new[] { "Flamethrower", "Impact Grenade" }, Menu.Take(2));
            Click("LoadoutBack");
            Click("Play");
            for (int i = 0; i < 20 && !GameObject.FindWithTag("Player"); i++) Host.Frames(1);
            Host.Frames(1);
            Assert.Equal("flamethrower(Clone)", Host.Named("arm").transform.GetChild(1).name);
            Input.SetButton("Item", true);
            Host.Frames(1);
            Input.SetButton("Item", false);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<granade>());
        }

        [Fact]
        public void UnlockingTakesOneOfEachCostAndMakesTheOptionSelectable()
        {
            gm.extractedScore = 350;
            Click("Unlock");
            Click("UnlockWeapon");
            GameObject[] rows = Rows("UnlockListContent");
            Assert.Equal(new[] { true, true, false, false, false, false, false, false }, rows.Select(r => r.GetComponent<menuItems>().disabled));
            Assert.True(rows[2].GetComponent<menuItems>().selected);
            Assert.Equal(new[] { "Scrap", "Amount: 0", "Price: 50", "Circuit", "Amount: 0", "Price: 150" }, Rows("UnlockMats").SelectMany(Mat));
            Assert.True(Host.Named("UnlockText") && !Host.Named("UnlockItem"));

            // A material row opens its detail, where the funds buy; back shows the new amount.
            // With one of the two costs owned it is still not enough.
            Click(Rows("UnlockMats")[0]);
            Assert.Equal("Scrap", Text("DetailTitle"));
            Click("Buy");
            Click("DetailBack");
            Assert.Equal("Amount: 1", Mat(Rows("UnlockMats")[0])[1]);
            Assert.True(Host.Named("UnlockText") && !Host.Named("UnlockItem"));
            Click(Rows("UnlockMats")[1]);
            Click("Buy");
            Click("Buy");
            Click("DetailBack");
            // Opened again with enough, the unlock button still unlocks once.
            Click(Rows("UnlockMats")[0]);
            Click("DetailBack");
            Assert.True(!Host.Named("UnlockText") && Host.Named("UnlockItem"));
            Click("UnlockItem");
            Assert.True(weaponManager.instance.weapons[2].selectable);
            Assert.Equal(new[] { 0, 1 }, MatsManager.instance.totalMats.Select(m => m.amount));
            rows = Rows("UnlockListContent");
            Assert.True(rows[2].GetComponent<menuItems>().disabled && rows[3].GetComponent<menuItems>().selected);
            Assert.Equal(new[] { "Scrap", "Amount: 0", "Price: 50", "Battery", "Amount: 0", "Price: 300" }, Rows("UnlockMats").SelectMany(Mat));
            Assert.True(Host.Named("UnlockText") && !Host.Named("UnlockItem"));
            // A cost listing circuit twice needs two: the one circuit owned is not enough.
            weaponManager.instance.weapons[3].costs = new List<string> { "circuit", "circuit" };
            Click("UnlockBack");
            Click("UnlockWeapon");
            Assert.True(Host.Named("UnlockText") && !Host.Named("UnlockItem"));
            // The last scrap is spent: gloves costing one scrap are out of reach.
            Click("UnlockBack");
            Click("UnlockGloves");
            Assert.True(Host.Named("UnlockText") && !Host.Named("UnlockItem"));

            // Saved: after a restart it can be chosen, and the choice outlives the next restart.
            Restart();
            Click("Loadout");
            Click("LoadoutWeapon");
            Click(Rows("OverlayListContent")[2]);
            Assert.Equal(2, gm.selectedWeapon);
            Restart();
            Click("Loadout");
            Assert.Equal("Rocket launcher", Menu[0]);
        }

        [Fact]
        public void TheDepotBuysAtCostSellsAtHalfAndSavesOnClose()
        {
            gm.extractedScore = 120;
            Click("Depot");
            Assert.Equal("120", Text("DepotFunds"));
            Assert.Equal(new[] { "Scrap", "Amount: 0", "Price: 50", "Core", "Amount: 0", "Price: 1,000" }, Rows("DepotListContent").Where((r, i) => i % 3 == 0).SelectMany(Mat));
            Click(Rows("DepotListContent")[0]);
            Assert.Equal(("Scrap", "0", "50", "25", "120"), (Text("DetailTitle"), Text("DetailAmount"), Text("DetailPriceBuy"), Text("DetailPriceSell"), Text("DetailFunds")));
            Click("Buy");
            Click("Buy");
            Assert.Equal(("2", "20"), (Text("DetailAmount"), Text("DetailFunds")));
            Click("Sell");
            Assert.Equal(("1", "45", 45), (Text("DetailAmount"), Text("DetailFunds"), gm.extractedScore));
            Click("DetailBack");
            Assert.Equal(("Amount: 1", "45"), (Mat(Rows("DepotListContent")[0])[1], Text("DepotFunds")));

            Restart();
            Click("Depot");
            Assert.Equal(("Amount: 1", "45"), (Mat(Rows("DepotListContent")[0])[1], Text("DepotFunds")));
        }

        /// <summary>
        /// A locked option changes nothing; the depot's detail refuses a sale with none in stock and
        /// a purchase beyond the funds, each with its error text for about a second.
        /// </summary>
        [Fact]
        public void ALockedOptionAndADepotTradeNotCoveredAreRefused()
        {
            Click("Loadout");
            Click("LoadoutWeapon");
            string detail = Text("OverlayDetail");
            GameObject locked = Rows("OverlayListContent")[2];
            Click(locked);
            Assert.Equal((0, detail, false), (gm.selectedWeapon, Text("OverlayDetail"), locked.GetComponent<menuItems>().selected));
            Assert.Equal(Color.black, locked.GetComponent<Image>().color);

            gm.extractedScore = 40;
            Click("OverlayBack");
            Click("LoadoutBack");
            Click("Depot");
            Click(Rows("DepotListContent")[0]);
            Click("Sell");
            Assert.Equal(("You don't have any", "0", "40"), (Text("DetailError"), Text("DetailAmount"), Text("DetailFunds")));
            Host.Frames(54); // 0.9 s
            Assert.Equal("You don't have any", Text("DetailError"));
            Host.Frames(12); // 1.1 s
            Assert.Equal("", Text("DetailError"));
            Click("Buy");
            Assert.Equal(("Not enough funds", "0", "40", 40), (Text("DetailError"), Text("DetailAmount"), Text("DetailFunds"), gm.extractedScore));
        }
    }
}