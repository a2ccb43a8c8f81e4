using System;
using System.IO;
using Microsoft.Xna.Framework;
using Beck;
using Xunit;

namespace Beck.Tests
{
    /// <summary>
    /// Loading a level: a level file is read, scaled to the world and built into bodies.
    /// </summary>
    public class LevelLoadTests : LevelFiles
    {
        [Fact]
        public void LevelFileIsScaledOffsetAndBuilt()
        {
            WriteLevel(4, 20, 220, "Rhino",
                Element("Door", 1000, 300, ""),
                Element("Spider", 385, 668, "Direction=\"0\" LeftBound=\"3\" RightBound=\"4\""),
                Element("Spider", 585, 668, "Direction=\"0\" LeftBound=\"0\" RightBound=\"0\" Shoot=\"7\""),
                Element("Elephant", 385, 546, "Direction=\"2\""),
                Element("Rhino", 860, 640, "Direction=\"0\" LeftBound=\"1\" RightBound=\"2\""),
                Element("Rhino", 880, 640, "Direction=\"1\" LeftBound=\"0\" RightBound=\"0\""));

            LevelParser lp = new LevelParser(4);

            Assert.Equal(Tuple.Create(100, 644), lp.PlayerInfo);
            Assert.Equal(Tuple.Create(1020, 380), lp.DoorInfo);
            Assert.Equal(2, lp.BackgroundInfo);
            // Spiders on a floor move 15 px right; without Shoot they fire every 100 updates.
            Assert.Equal(Tuple.Create(400f, 668f, 3f, 4f, 0, 100), lp.SpiderList[0]);
            Assert.Equal(7, lp.SpiderList[1].Item6);
            // File direction 2 is the upright elephant, type 0, offset (+15, +14).
            Assert.Equal(Tuple.Create(400f, 560f, 0), lp.ElephantList[0]);
            // Rhinos move 20 px down, and 40 px right facing right, 20 px facing left.
            Assert.Equal(Tuple.Create(900f, 660f, 1f, 2f, 0), lp.RhinoList[0]);
            Assert.Equal(Tuple.Create(900f, 660f, 0f, 0f, 1), lp.RhinoList[1]);
            // Six floor tiles and five on each of the two columns, each a 20 px half-size tile.
            Assert.Equal(16, lp.WallList.Count);
            Assert.Equal(Tuple.Create(20f, 700f, 20f, 20f), lp.WallList[0]);

            LevelController lc = new LevelController(lp);

            Assert.Equal(16, lc.Level.TerrainTable.Count);
            Assert.Equal(5, lc.Level.EnemyTable.Count);
            Assert.Equal(new Vector2(1020, 380), lc.Level.DoorController.Door.Position);
            Assert.Equal(Start, lc.Level.PlayerController.Player.Position);
            Assert.Throws<FileNotFoundException>(() => new LevelParser(5));
        }

        // The names are checked above and through GameController.background_id.
        [Fact]
        public void BackgroundIsReadByNumber()
        {
            WriteLevel(1, 20, 60, "7");

            Assert.Equal(7, new LevelParser(1).BackgroundInfo);
        }

        [Fact]
        public void EachShippedLevelIsBuiltWithAPlayerAndADoor()
        {
            // The game's own levels, copied beside the tests from src/Content/levels.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            for (int n = 1; n <= 21; n++)
            {
                GameController gc = new GameController();
                gc.LevelNumber = n;
                gc.startGame = true;
                Run(gc, 1);

                Assert.Equal(n, gc.LP.LevelNumber);
                Assert.NotEqual(Vector2.Zero, gc.LC.Level.PlayerController.Player.Position);
                Assert.NotEqual(Vector2.Zero, gc.LC.Level.DoorController.Door.Position);
            }
        }
    }
}
