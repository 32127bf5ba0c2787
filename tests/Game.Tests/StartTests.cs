using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>The start (example/): from the main menu into the level, where the player's shots hit.</summary>
    public class StartTests : GameTest
    {
        [Fact]
        public void TheStartReachesTheLevelAndItsShotsHitAnEnemy()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("game-start").FullName;
            var run = new Run();
            run.Start(1);
            run.Play(8);

            Assert.True(Object.FindObjectsOfType<LevelManager>().Length > 0);
            Assert.True(gm.shotsFired > 0);
            Assert.True(run.Hits > 0);
        }
    }
}
