namespace Example
{
    public static class PlatformLevelScene
    {
        public static readonly string[] Levels = { "Girl_Station_Level", "Girl_Mountain_Level", "Girl_Border_Level", "Girl_Border_Level06" };
        public static void Build(string level) { }
    }
}
