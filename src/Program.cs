namespace MRPG
{
    /// <summary>
    /// The entry point of the game
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts the game
        /// </summary>
        public static void Main(string[] args)
        {
            using (JemboreeGame game = new JemboreeGame())
            {
                game.Run();
            }
        }
    }
}
