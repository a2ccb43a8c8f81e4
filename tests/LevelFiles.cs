using System;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework;
using Beck;
using Xunit;

// LevelParser reads Content/levels from the current directory, which is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Beck.Tests
{
    /// <summary>
    /// Gives each test a fresh temp folder as the current directory, writes small level files
    /// into its Content/levels and runs levels and the GameController the way Game1 does.
    /// Positions are world pixels (the world is 1280 x 740); the files hold them as fractions.
    /// </summary>
    public abstract class LevelFiles : IDisposable
    {
        public const float Dt = 1 / 60f;
        public static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
        // The player's centre when standing on the floor row: its top is at 680, the box 72 high.
        public static readonly Vector2 Start = new Vector2(100, 644);

        private string oldDirectory;
        private string folder;

        protected LevelFiles()
        {
            oldDirectory = Directory.GetCurrentDirectory();
            folder = Path.Combine(Path.GetTempPath(), "beck-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Content", "levels"));
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldDirectory);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes level n: a floor row of 40 px tiles at y 700 from x0 to x1 (tile centres), a
        /// wall column at each end up to y 500, the player at Start and the given elements.
        /// </summary>
        protected static void WriteLevel(int n, int x0, int x1, string background, params string[] elements)
        {
            StringBuilder xml = new StringBuilder("<Level>\n<Background animal=\"" + background + "\"/>\n");
            xml.Append(Element("Player", Start.X, Start.Y, "")).Append('\n');
            for (int x = x0; x <= x1; x += 40)
                xml.Append(Element("Wall", x, 700, "")).Append('\n');
            for (int y = 660; y >= 500; y -= 40)
                xml.Append(Element("Wall", x0, y, "")).Append('\n').Append(Element("Wall", x1, y, "")).Append('\n');
            foreach (string e in elements)
                xml.Append(e).Append('\n');
            xml.Append("</Level>\n");
            File.WriteAllText(Path.Combine("Content", "levels", n + ".xml"), xml.ToString());
        }

        /// <summary>
        /// One level element at file position (x, y) in pixels, with any other attributes.
        /// </summary>
        protected static string Element(string tag, float x, float y, string attributes)
        {
            return "<" + tag + " x=\"" + (x / 1280f).ToString("R", CultureInfo.InvariantCulture) +
                "\" y=\"" + (y / 740f).ToString("R", CultureInfo.InvariantCulture) + "\" " + attributes + "/>";
        }

        // The elements below take the centre the body should have; LevelParser adds its offsets.
        protected static string Door(float x, float y)
        {
            return Element("Door", x - 20, y - 80, "");
        }

        protected static string Spider(float x, float y, int shoot)
        {
            return Element("Spider", x - 15, y, "Direction=\"0\" LeftBound=\"0\" RightBound=\"0\" Shoot=\"" + shoot + "\"");
        }

        protected static string Elephant(float x, float y)
        {
            return Element("Elephant", x - 15, y - 14, "Direction=\"2\"");
        }

        protected static string Rhino(float x, float y, int direction)
        {
            return Rhino(x, y, direction, 0, 0);
        }

        protected static string Rhino(float x, float y, int direction, int leftBound, int rightBound)
        {
            return Element("Rhino", x - (direction == 0 ? 40 : 20), y - 20, "Direction=\"" + direction + "\" LeftBound=\"" + leftBound + "\" RightBound=\"" + rightBound + "\"");
        }

        /// <summary>
        /// Runs n updates of the level. time_in is held down so that process does not read the
        /// real (empty) keyboard over the PlayerInput fields a test set.
        /// </summary>
        protected static void Run(LevelController lc, int n)
        {
            for (int i = 0; i < n; i++)
            {
                lc.Level.PlayerController.Player.time_in = 0;
                lc.process(Dt);
            }
        }

        /// <summary>
        /// Runs n updates of the game, as Game1.Update calls it.
        /// </summary>
        protected static void Run(GameController gc, int n)
        {
            for (int i = 0; i < n; i++)
            {
                gc.LC.Level.PlayerController.Player.time_in = 0;
                gc.update(Frame, null);
            }
        }

        /// <summary>
        /// Starts level n from the main menu, as Game1 does on Enter or a level tile, and runs
        /// through the fade-in.
        /// </summary>
        protected static GameController StartAt(int n)
        {
            GameController gc = new GameController();
            gc.LevelNumber = n;
            gc.startGame = true;
            Run(gc, 1 + 128);
            return gc;
        }

        /// <summary>
        /// Throws the ball from the player at target, facing it first, as process does on a
        /// left click.
        /// </summary>
        protected static void Throw(LevelController lc, Vector2 target)
        {
            Player player = lc.Level.PlayerController.Player;
            player.LeftRight = target.X > player.Position.X ? 1 : 0;
            lc.MakeBall(player.Position, target);
        }
    }
}
