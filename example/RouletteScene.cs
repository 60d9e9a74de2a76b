namespace Example
{
    static class RouletteScene
    {
        public static void Build()
        {
        }
    }
}
