namespace CyvoTro.InApp
{
    /// <summary>
    /// The items sold in the app. An item's store id is its name, e.g. "MACE_3".
    /// </summary>
    public static class Purchase
    {
        public enum Items
        {
            MACE_3,
        }
    }
}
