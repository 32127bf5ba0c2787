namespace Example
{
    /// <summary>The managers of the MainMenu scene with the game's data set.</summary>
    public static class Managers
    {
        public static void Create()
        {
        }
    }
}
