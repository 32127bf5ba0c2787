namespace Example
{
    /// <summary>The scene "LevelGenerated".</summary>
    public static class Level
    {
        public static void Build()
        {
        }
    }
}
