namespace CyvoTro.GooglePlayGameServices
{
    public static partial class GPGSId
    {
        /// <summary>
        /// The game's achievements; it has none yet.
        /// </summary>
        public enum Achievement
        {
        }
    }
}
