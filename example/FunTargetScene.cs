namespace Example
{
    static class FunTargetScene
    {
        public static void Build()
        {
        }
    }
}
