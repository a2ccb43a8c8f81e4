/*
 * Drives a GameController one Run step at a time, using level files written by the inherited
 * LevelFiles helpers, and checks its menu, level and player state after exact update counts. Each
 * test sets the fields Game1 would set from input (startGame, LevelNumber, levelSelect, IsPaused,
 * IP.enter, IP.hitDown, tutState) and reads the resulting flags, counters and controller lists.
 * Several tests clear tutState before running level updates, since the first test shows a nonzero
 * tutState holds the level still.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Beck;
using Xunit;

namespace Beck.Tests
{
    /// <summary>
    /// The menu, level select, abilities, death, door, pause and prompts: the GameController as
    /// Game1 runs it, one update per frame.
    /// </summary>
    public class GameFlowTests : LevelFiles
    {
        /// <summary>
        /// Update counts traced: one update after startGame loads the level and starts the
        /// transition, 127 more keep it running, the 128th ends it, and time_in stays 0 until
        /// tutState is cleared.
        /// </summary>
        [Fact]
        public void EnterInTheMenuStartsLevelOneWithAFadeIn()
        {
            WriteLevel(1, 20, 220, "Elephant", Door(1100, 300));
            GameController gc = new GameController();
            Run(gc, 3);
            Assert.True(gc.menuState);
            Assert.Empty(gc.getLevelControllers());

            // Game1 sets startGame on Enter or a click on the start button.
            gc.startGame = true;
            Run(gc, 1);
            Assert.False(gc.menuState);
            Assert.True(gc.menuTransition);
            Assert.Equal(1, gc.LevelNumber);
            Assert.Equal(1, gc.tutState);
            Assert.Equal(1, gc.background_id);
            Assert.Contains(gc.LC.Level.PlayerController, gc.getLevelControllers());

            // The level holds still through the 128 updates of the fade, then while the
            // tutorial prompt shows. (PlayerController.Update adds 8 to time_in.)
            Player player = gc.LC.Level.PlayerController.Player;
            Run(gc, 127);
            Assert.True(gc.menuTransition);
            Assert.Equal(0, player.time_in);
            Run(gc, 1);
            Assert.False(gc.menuTransition);
            Run(gc, 1);
            Assert.Equal(0, player.time_in);
            gc.tutState = 0;
            Run(gc, 1);
            Assert.Equal(8, player.time_in);
        }

        [Fact]
        public void LevelIsDrawnBackTerrainFirstThenObjectsThenFrontTerrain()
        {
            WriteLevel(1, 20, 620, "Spider", Door(1100, 300), Spider(300, 668, 100));
            GameController gc = StartAt(1);
            int tiles = gc.LC.Level.TerrainTable.Count;

            // Each tile twice (back and front layer), by descending X+Y; the door, the spider and
            // the player between them; then the player again (its battery) and the crosshair.
            List<ObjectController> order = gc.getLevelControllers();
            // With 26 tiles the list holds 57 entries: back tiles at 0 to 25, door 26, spider 27,
            // player 28, front tiles 29 to 54, player 55, cursor 56.
            Assert.Equal(26, tiles);
            Assert.Equal(2 * tiles + 5, order.Count);
            for (int i = 0; i < tiles; i++)
            {
                // Each front-layer tile sits exactly tiles + 3 places after its back-layer twin,
                // so both passes use the same descending X+Y order.
                Assert.Same(order[i], order[tiles + 3 + i]);
                if (i > 0)
                    Assert.True(Sum(order[i - 1]) >= Sum(order[i]));
            }
            Assert.Same(gc.LC.Level.DoorController, order[tiles]);
            Assert.IsType<SpiderController>(order[tiles + 1]);
            Assert.Same(gc.LC.Level.PlayerController, order[tiles + 2]);
            Assert.Same(gc.LC.Level.PlayerController, order[2 * tiles + 3]);
            Assert.Same(gc.LC.Level.CursorController, order[2 * tiles + 4]);
        }

        /// <summary>
        /// Casts to TerrainController, so it throws for any other controller; the loop calls it
        /// only on the first tiles entries, which are all terrain.
        /// </summary>
        private static float Sum(ObjectController terrain)
        {
            Vector2 position = ((TerrainController)terrain).Terrain.Position;
            return position.X + position.Y;
        }

        [Fact]
        public void LevelSelectStartsTheChosenLevel()
        {
            WriteLevel(1, 20, 220, "Spider", Door(1100, 300));
            WriteLevel(3, 20, 220, "Rhino", Door(1100, 300));
            GameController gc = new GameController();

            // A click on tile 3 of the level select, as Game1 reads it.
            gc.LevelNumber = 3;
            gc.levelSelect = false;
            gc.startGame = true;
            Run(gc, 1);
            Assert.False(gc.menuState);
            Assert.Equal(3, gc.LP.LevelNumber);
            Assert.Equal(2, gc.background_id);
            Assert.Equal(3, gc.tutState);
        }

        [Fact]
        public void TouchingAnEnemyFailsAndTheLevelIsRebuiltThirtyUpdatesLater()
        {
            WriteLevel(1, 20, 220, "Spider", Door(1100, 300));
            WriteLevel(5, 20, 220, "Spider", Door(1100, 300), Spider(120, 668, 100));
            GameController gc = StartAt(5);
            LevelController failed = gc.LC;

            // Failed is set on the first update and isDead on the second, which also adds one
            // entry to OneShotTable.
            Run(gc, 1);
            Assert.True(failed.Failed);
            Run(gc, 1);
            Assert.True(failed.Level.PlayerController.Player.isDead);
            Assert.Single(failed.Level.OneShotTable);

            // After 28 more updates (30 in all since the failure) the same LevelController is
            // still current; the next update replaces it with a fresh controller for level 5.
            Run(gc, 28);
            Assert.Same(failed, gc.LC);
            Run(gc, 1);
            Assert.NotSame(failed, gc.LC);
            Assert.Equal(5, gc.LevelNumber);
            Assert.False(gc.LC.Level.PlayerController.Player.isDead);
        }

        [Fact]
        public void DoorWithTheBallLeadsToTheNextLevelThenTheEndAndEnterRestarts()
        {
            WriteLevel(1, 20, 220, "Spider", Door(100, 660));
            WriteLevel(2, 20, 220, "Elephant", Door(100, 660));
            GameController gc = StartAt(1);
            gc.tutState = 0;
            LevelController first = gc.LC;

            // The door is touched on the first update, and the level succeeds 50 updates later.
            Run(gc, 1);
            // successTimer reads 49 after the first update, so success comes once it has counted
            // down through the following 49 updates plus one more.
            Assert.Equal(49, first.successTimer);
            Assert.True(first.Level.PlayerController.Player.disabled);
            Run(gc, 49);
            Assert.False(first.Succeeded);
            Run(gc, 1);
            Assert.True(first.Succeeded);
            // Succeeded alone does not switch levels; the switch to level 2 happens on the next
            // update.
            Assert.Same(first, gc.LC);
            Run(gc, 1);
            Assert.Equal(2, gc.LevelNumber);
            Assert.Equal(2, gc.tutState);
            Assert.Equal(1, gc.background_id);

            // There is no level 3: the end screen, where Enter restarts at level 1.
            // The door again: 1 + 50 updates, then the next update tries level 3.
            gc.tutState = 0;
            // 52 updates: 1 to touch the door, 50 until success, and 1 to look for level 3, which
            // puts the controller in endState.
            Run(gc, 52);
            Assert.True(gc.endState);
            gc.IP.enter = true;
            Run(gc, 1);
            Assert.False(gc.endState);
            Assert.Equal(1, gc.LevelNumber);
            Assert.Equal(1, gc.LP.LevelNumber);
        }

        [Fact]
        public void CompletingLevelTenShowsTheLevelElevenPrompt()
        {
            WriteLevel(1, 20, 220, "Spider", Door(1100, 300));
            WriteLevel(10, 20, 220, "Spider", Door(1100, 300));
            WriteLevel(11, 20, 220, "Spider", Door(1100, 300));
            GameController gc = StartAt(10);

            // Setting Succeeded directly skips the door timer; the next update loads level 11 with
            // tutState 11.
            gc.LC.Succeeded = true;
            Run(gc, 1);
            Assert.Equal(11, gc.LevelNumber);
            Assert.Equal(11, gc.tutState);
        }

        [Fact]
        public void PauseMenuResumesGoesToLevelSelectOrExitsToTheMenu()
        {
            WriteLevel(1, 20, 220, "Spider", Door(1100, 300));
            WriteLevel(5, 20, 220, "Spider", Door(1100, 300));
            GameController gc = StartAt(5);
            Player player = gc.LC.Level.PlayerController.Player;

            // Paused, the level holds still; Enter on the first entry resumes.
            gc.IsPaused = true;
            // Three paused updates leave time_in at 0, so no level update ran while paused.
            Run(gc, 3);
            Assert.Equal(0, player.time_in);
            gc.IP.enter = true;
            Run(gc, 1);
            Assert.False(gc.IsPaused);
            Assert.False(gc.menuState);

            gc.IsPaused = true;
            // One hitDown moves the pause selection to its second entry, which Enter turns into
            // the level select with LevelNumber still 5.
            gc.IP.hitDown = true;
            Run(gc, 1);
            gc.IP.enter = true;
            Run(gc, 1);
            Assert.True(gc.menuState);
            Assert.True(gc.levelSelect);
            Assert.Equal(5, gc.LevelNumber);

            // Back into level 5 through the fade-in; then down to the last entry, exit.
            gc.levelSelect = false;
            gc.startGame = true;
            // 129 updates: one to load level 5 and 128 for the fade, so the level is running again
            // before the next pause.
            Run(gc, 129);
            gc.IsPaused = true;
            for (int i = 0; i < 2; i++)
            {
                gc.IP.hitDown = true;
                Run(gc, 1);
            }
            // Two hitDown presses from the first entry give PauseState 2, the exit entry; Enter
            // then returns to the main menu and resets both LevelNumber and LP.LevelNumber to 1.
            Assert.Equal(2, gc.PauseState);
            gc.IP.enter = true;
            Run(gc, 1);
            Assert.True(gc.menuState);
            Assert.False(gc.levelSelect);
            Assert.False(gc.IsPaused);
            Assert.Equal(1, gc.LevelNumber);
            Assert.Equal(1, gc.LP.LevelNumber);
        }

        [Theory]
        [InlineData(11, false)]
        [InlineData(12, true)]
        public void TeleportWorksFromLevelTwelve(int level, bool works)
        {
            WriteLevel(1, 20, 220, "Spider", Door(1100, 300));
            WriteLevel(level, 20, 420, "Spider", Door(1100, 300));
            GameController gc = StartAt(level);
            gc.tutState = 0;
            Player player = gc.LC.Level.PlayerController.Player;
            player.Charge = 3;

            // The ball is thrown, then three updates pass before Teleport is requested.
            Throw(gc.LC, new Vector2(400, 600));
            Run(gc, 3);
            gc.LC.playerInput.Teleport = true;
            Run(gc, 1);

            // At level 12 the teleport removes the ball and Charge falls from 3 to 0; at level 11
            // the ball stays, Charge stays 3, and EnableAbilities and guiLevel are false.
            Assert.Equal(works, gc.LC.Level.BallController == null);
            Assert.Equal(works ? 0 : 3, player.Charge);
            Assert.Equal(works, gc.LC.Level.EnableAbilities);
            // The battery shows from level 12 on.
            Assert.Equal(works, gc.LC.Level.PlayerController.guiLevel);
        }
    }
}
