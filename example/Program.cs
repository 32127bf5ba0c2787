namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Game.Boot();
            return 0;
        }
    }
}
