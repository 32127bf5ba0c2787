namespace Example
{
    /// <summary>The scene "MainMenu": the managers, the EventSystem and the menus.</summary>
    public static class MainMenu
    {
        public static void Build()
        {
            Managers.Create();
        }
    }
}
