namespace Example
{
    public static class DemoScene
    {
        public static void Build() { }
    }
}
