using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>Level objects, loot, materials, the exit door and extraction, and the blocks that hold them.</summary>
    public static class LevelObjects
    {
        public static List<Blocks> StartBlocks() => new List<Blocks> { Make.Block(Make.FlatBlock("StartBlocks", 40), 40, 0) };
        public static List<Blocks> EndBlocks() => new List<Blocks> { Make.Block(Make.FlatBlock("EndBlocks", 40), 40, 0) };
        public static List<Blocks> EventBlocks() => new List<Blocks> { Make.Block(Make.FlatBlock("EventBlocks", 40), 40, 0) };
        public static List<Blocks> ExtractionBlocks() => new List<Blocks> { Make.Block(Make.FlatBlock("ExtractionBlocks", 40), 40, 0) };
        public static List<Blocks> NextLevelBlocks() => new List<Blocks> { Make.Block(Make.FlatBlock("NextLevelBlocks", 40), 40, 0) };

        /// <summary>A material drop prefab (collectible) of one material code of Assets.Materials.</summary>
        public static GameObject Drop(string code) => null;

        /// <summary>A material drop prefab whose material collectibleRnd picks by drop chance.</summary>
        public static GameObject RandomDrop => null;
    }
}
