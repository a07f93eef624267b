namespace Example
{
    public static class MinesLevelScene
    {
        public static void Build() { }
    }
}
