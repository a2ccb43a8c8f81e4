/*
 * Each test checks one rule of play. It writes a small level, builds a LevelController (or a
 * GameController through StartAt), steps it with Run, and then asserts on controller and player
 * state.
 */
using Microsoft.Xna.Framework;
using Beck;
using Xunit;

namespace Beck.Tests
{
    /// <summary>
    /// The rules that play rests on.
    /// </summary>
    public class RuleTests : LevelFiles
    {
        [Fact]
        public void BallCannotBeCaughtWhileItsTimerRuns()
        {
            WriteLevel(1, 20, 220, "Spider", Door(1100, 300));
            LevelController lc = new LevelController(new LevelParser(1));

            // Thrown straight up from inside the player, it is not caught on the way out.
            Throw(lc, new Vector2(100, 0));
            Run(lc, 1);
            Assert.NotNull(lc.Level.BallController);
            Assert.False(lc.CatchBall());
            Run(lc, 3);
            Assert.False(lc.CatchBall());
            // The fifth update is the first on which CatchBall succeeds; it then drops the
            // BallController and gives the ball back.
            Run(lc, 1);
            Assert.True(lc.CatchBall());
            Assert.Null(lc.Level.BallController);
            Assert.True(lc.Level.PlayerController.has_ball);
        }

        [Fact]
        public void DoorDoesNothingWhileTheBallIsOut()
        {
            WriteLevel(1, 20, 220, "Spider", Door(100, 660));
            LevelController lc = new LevelController(new LevelParser(1));

            Throw(lc, new Vector2(100, 0));
            // The ball is kept out for 60 updates, so the door is never allowed to act.
            Run(lc, 60);

            // successTimer stays at -1, and the player is neither succeeded nor disabled.
            Assert.Equal(-1, lc.successTimer);
            Assert.False(lc.Succeeded);
            Assert.False(lc.Level.PlayerController.Player.disabled);
        }

        [Theory]
        [InlineData(false, 6, 6)]
        [InlineData(true, 2, 2)]
        public void KillGivesNoChargeWhenSuperChargedAndChargeCapsAtSix(bool superCharged, int charge, int after)
        {
            // A shooting interval of 100 keeps this spider from firing during the 15 updates, so
            // only the thrown ball touches it.
            WriteLevel(1, 20, 620, "Spider", Door(1100, 300), Spider(400, 668, 100));
            LevelController lc = new LevelController(new LevelParser(1));
            Player player = lc.Level.PlayerController.Player;
            // Case 1 starts at 6, and a kill leaves 6 because of the cap. Case 2 starts at 2 and
            // stays at 2, because a super-charged kill adds nothing.
            player.Charge = charge;

            Throw(lc, new Vector2(400, 650));
            // As process does on a super charge (Space can't be pressed here).
            if (superCharged)
                player.SuperChargeCooldown = 25;
            Run(lc, 15);

            Assert.Empty(lc.Level.EnemyTable);
            Assert.Equal(after, player.Charge);
            // A super-charged ball goes on through; an ordinary one bounces back.
            Assert.Equal(superCharged, lc.Level.BallController.Ball.Velocity.X > 0);
        }

        [Theory]
        [InlineData(false, false, true)]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        public void OnlyAPlayerNeitherInvincibleNorDisabledFails(bool invincible, bool disabled, bool fails)
        {
            WriteLevel(1, 20, 220, "Spider", Door(1100, 300), Spider(120, 668, 100));
            LevelController lc = new LevelController(new LevelParser(1));
            lc.Level.PlayerController.Player.isInvincible = invincible;
            lc.Level.PlayerController.Player.disabled = disabled;

            // Only the first case, with both flags false, sets Failed within 10 updates.
            Run(lc, 10);

            Assert.Equal(fails, lc.Failed);
        }

        [Fact]
        public void PauseSelectionStaysWithinItsThreeEntries()
        {
            WriteLevel(1, 20, 220, "Spider", Door(1100, 300));
            GameController gc = StartAt(1);
            gc.IsPaused = true;

            // Up at entry 0 stays at 0. Three downs from 0 stop at 2 rather than wrapping.
            gc.IP.hitUp = true;
            Run(gc, 1);
            Assert.Equal(0, gc.PauseState);
            for (int i = 0; i < 3; i++)
            {
                gc.IP.hitDown = true;
                Run(gc, 1);
            }
            Assert.Equal(2, gc.PauseState);
            Assert.True(gc.IsPaused);
        }
    }
}
