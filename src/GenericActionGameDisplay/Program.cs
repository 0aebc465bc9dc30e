namespace GenericActionGameDisplay
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game when Run returns or throws.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
