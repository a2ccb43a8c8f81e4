using System;

namespace Beck
{
    /// <summary>
    /// The entry point: runs the game until its window closes.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (Game1 game = new Game1())
                game.Run();
        }
    }
}
