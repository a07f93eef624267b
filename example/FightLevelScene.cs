namespace Example
{
    public static class FightLevelScene
    {
        public static readonly string[] Levels = { "Level_Salaman_Temple", "Level_Salaman_Desert", "Level_Salaman_Time_Fight" };
        public static void Build(string level) { }
    }
}
