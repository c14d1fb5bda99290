/*
 * Creates the game, runs its loop, and disposes it once Run returns.
 */
namespace Fittest
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
