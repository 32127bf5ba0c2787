using System;
using System.Globalization;
using System.IO;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// shootBullet and globalFunctions, through the scripts that use them (the loadout overlay and
    /// menu are covered by LoadoutTests); no script may throw along the way.
    /// </summary>
    public class MissingClassesTests : GameTest
    {
        public MissingClassesTests()
        {
            Host.Boot();
            Host.Frames(1);
        }

        /// <summary>
        /// tower1shoot turned 30 degrees aims down and to the left: its shot leaves the fire point,
        /// turned along its flight, at 15 a second toward the target point.
        /// </summary>
        [Fact]
        public void AShotFliesFromTheFirePointTowardTheTargetPoint()
        {
            SceneManager.Register("BulletTest", () =>
            {
                Make.Ground(null, -30, 0, 60);
                Make.Place(Enemies.Tower1Shoot, null, 10, 8).transform.rotation = Quaternion.Euler(0, 0, 30);
            });
            SceneManager.LoadScene("BulletTest");
            Host.Frames(1);
            Vector3 fire = Host.Named("firePoint").transform.position;
            // The target point is 1 from the fire point: the way it points, per unit.
            Vector3 aim = Host.Named("targetPoint").transform.position - fire;
            for (int i = 0; i < 200 && !Host.Named("enemyBullet(Clone)"); i++) Host.Frames(1);
            Transform shot = Host.Named("enemyBullet(Clone)").transform;
            Assert.Equal(fire, shot.position);

            Host.Frames(5, 0.02f);
            Vector3 from = shot.position;
            Host.Frames(10, 0.02f); // ten physics steps: 3 at 15 a second
            Vector3 flown = shot.position - from;
            Assert.True(Vector3.Distance(aim * 3, flown) < 0.001f, flown.ToString());
            Assert.True(Vector3.Distance(aim * Vector3.Distance(fire, from), from - fire) < 0.001f);
            Assert.Equal(210, shot.eulerAngles.z, 2);
        }

        /// <summary>
        /// The depot groups its funds with commas in any culture; the loading logo fades in eased
        /// in (a quarter visible halfway through its 1.5 s).
        /// </summary>
        [Fact]
        public void FundsAreGroupedWithCommasAndTheLoadingLogoFadesInEased()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Host.gm.extractedScore = 1234567;
                Host.Named("Depot").GetComponent<Button>().onClick.Invoke();
                Host.Frames(1);
                Assert.Equal("1,234,567", Host.Named("DepotFunds").GetComponent<TextMeshProUGUI>().text);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Host.Press("Cancel");
            Host.Named("Play").GetComponent<Button>().onClick.Invoke();
            Image logo = Host.Named("Logo").GetComponent<Image>();
            Host.Frames(2, 0.75f);
            Assert.Equal(0.25f, logo.color.a, 3);
        }
    }
}
