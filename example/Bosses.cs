using System.Collections.Generic;

namespace Example
{
    /// <summary>The boss prefabs, each in a boss block with its arena.</summary>
    public static class Bosses
    {
        public static List<Blocks> BossBlocks() => new List<Blocks> { Make.Block(Make.FlatBlock("boss", 40), 40, 0) };
    }
}
