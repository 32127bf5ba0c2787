using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>The enemy prefabs and the path blocks that hold them.</summary>
    public static class Enemies
    {
        public static List<Blocks> PathBlocks() => new List<Blocks> { Make.Block(Make.FlatBlock("path1", 40), 40, 0), Make.Block(Make.FlatBlock("path2", 40), 40, 0) };

        /// <summary>A mine (mine1) that falls to the ground and explodes near the player.</summary>
        public static GameObject Mine1 => null;

        /// <summary>A drop pod that lands and releases spawnEnemy.</summary>
        public static GameObject Capsule1(GameObject spawnEnemy, bool flyingEnemy = false) => null;
    }
}
