using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Beck;
using Xunit;

namespace Beck.Tests
{
    /// <summary>
    /// Moving, throwing and the enemies: one running level, driven as GameController drives it.
    /// </summary>
    public class PlayTests : LevelFiles
    {
        [Fact]
        public void PlayerLandsOnTheFloorAndWalks()
        {
            // A later Player element replaces the first: the player starts 64 px up.
            WriteLevel(1, 20, 620, "Spider", Door(1100, 300), Element("Player", 100, 580, ""));
            LevelController lc = new LevelController(new LevelParser(1));
            Player player = lc.Level.PlayerController.Player;
            Assert.Equal(580, player.Position.Y);

            Run(lc, 40);
            Assert.True(player.IsGrounded);
            Assert.InRange(player.Position.Y, 643, 644);

            lc.playerInput.Movement = 1;
            Run(lc, 30);
            Assert.Equal(4.5f, player.Body.LinearVelocity.X, 2);
            Assert.True(player.Position.X > 250, "walked right to " + player.X);
            Assert.Equal(1, player.LeftRight);

            lc.playerInput.Movement = -1;
            Run(lc, 30);
            Assert.Equal(-4.5f, player.Body.LinearVelocity.X, 2);
            Assert.Equal(0, player.LeftRight);
            Assert.True(player.IsGrounded);
            Assert.InRange(player.Position.Y, 643, 644);
        }

        [Fact]
        public void PlayerFallingAgainstAWallCanWallJumpButIsNotGrounded()
        {
            // The left wall's face is at x 40, from y 480 down to the floor at 680.
            WriteLevel(1, 20, 620, "Spider", Door(1100, 300), Element("Player", 57, 480, ""));
            LevelController lc = new LevelController(new LevelParser(1));
            Player player = lc.Level.PlayerController.Player;
            lc.playerInput.Movement = -1;

            bool couldWallJump = false;
            while (player.Y < 640)
            {
                Run(lc, 1);
                Assert.False(player.IsGrounded && player.Y < 640, "grounded in the air at " + player.Y);
                couldWallJump |= player.canWallJumpRight;
            }
            Assert.True(couldWallJump);
            Run(lc, 5);
            Assert.True(player.IsGrounded);
            Assert.False(player.canWallJumpRight);
        }

        [Fact]
        public void BallIsThrownBouncesOffAWallAndIsCaught()
        {
            WriteLevel(1, 20, 420, "Spider", Door(1100, 300));
            LevelController lc = new LevelController(new LevelParser(1));

            Throw(lc, new Vector2(400, 600));
            Run(lc, 5);
            Ball ball = lc.Level.BallController.Ball;
            Assert.True(ball.Velocity.X > 16, "thrown at " + ball.Velocity);
            Assert.False(lc.Level.PlayerController.has_ball);
            float farthest = 0;
            int updates = 0;
            while (lc.Level.BallController != null && updates < 60)
            {
                farthest = System.Math.Max(farthest, ball.X);
                Run(lc, 1);
                updates++;
            }

            // It turned back at the wall, whose face is at x 400.
            Assert.InRange(farthest, 380, 400);
            Assert.Null(lc.Level.BallController);
            Assert.True(lc.Level.PlayerController.has_ball);
        }

        [Fact]
        public void SpiderFiresALaserAndDiesToTheBallForOneCharge()
        {
            // A tile above the spider, its underside at 520.
            WriteLevel(1, 20, 620, "Spider", Door(1100, 300), Spider(400, 668, 5), Element("Wall", 400, 500, ""));
            LevelController lc = new LevelController(new LevelParser(1));

            // The spider counts down 5 updates, fires, and the laser is made on the next.
            Run(lc, 6);
            Assert.Empty(lc.Level.LaserTable);
            Run(lc, 1);
            Assert.Single(lc.Level.LaserTable);
            Laser laser = null;
            foreach (LaserController c in lc.Level.LaserTable.Values)
                laser = c.Laser;
            float y = laser.Y;
            Run(lc, 1);
            Assert.Equal(y - 7 * 100 / 60f, laser.Y, 1);
            // It splashes on the tile and is removed.
            Run(lc, 12);
            Assert.False(lc.Level.LaserTable.ContainsKey(laser));
            Assert.Contains(OneShots(lc), o => o.Type == 8);

            Throw(lc, new Vector2(400, 650));
            Run(lc, 1);
            float thrown = lc.Level.BallController.Ball.Velocity.X;
            Run(lc, 14);

            Assert.Empty(lc.Level.EnemyTable);
            Assert.Equal(1, lc.Level.PlayerController.Player.Charge);
            // The death effect plays, and the ball bounced back off the spider as off a wall: the
            // spider's huge mass keeps the hit from shoving it.
            Assert.Contains(OneShots(lc), o => o.Type == 2);
            Assert.Equal(-0.69f * thrown, lc.Level.BallController.Ball.Velocity.X, 1);
        }

        private static List<OneShotObject> OneShots(LevelController lc)
        {
            List<OneShotObject> list = new List<OneShotObject>();
            foreach (OneShotController c in lc.Level.OneShotTable.Values)
                list.Add(c.OneShot);
            return list;
        }

        [Fact]
        public void ElephantInRangeFiresARocketThatTheBallSendsBackToKillIt()
        {
            // One elephant 300 px from the player, one 570 px away.
            WriteLevel(1, 20, 620, "Elephant", Door(1100, 300), Elephant(400, 644), Elephant(560, 300));
            LevelController lc = new LevelController(new LevelParser(1));

            // It fires on its first update, and the rocket is made on the next.
            Run(lc, 2);
            Assert.Single(lc.Level.RocketTable);
            Rocket rocket = null;
            foreach (RocketController c in lc.Level.RocketTable.Values)
                rocket = c.Rocket;
            // It starts 45 px from the elephant and flies at the player at 5 m/s.
            Assert.Equal(355, rocket.Position.X, 0);
            Assert.Equal(-5, rocket.Velocity.X, 1);
            Assert.Equal(0, rocket.Velocity.Y, 1);

            Throw(lc, new Vector2(400, 640));
            Run(lc, 8);
            Assert.Equal(5, rocket.Velocity.X, 1);
            Assert.True(lc.Level.BallController.Ball.Velocity.X < 0, "the ball bounced back");

            Run(lc, 20);
            Assert.Single(lc.Level.EnemyTable);
            Assert.Empty(lc.Level.RocketTable);
            Assert.Equal(1, lc.Level.PlayerController.Player.Charge);
            Assert.False(lc.Failed);
        }

        [Fact]
        public void RhinoTurnsAtItsBoundsAtALedgeAndAtAWall()
        {
            // The player waits on a tile up on the left, out of the rhinos' sight. One rhino walks
            // right on a platform whose right end is at 440, one toward the right wall's face at
            // 600, and one on the floor with ten steps to the right.
            WriteLevel(1, 20, 620, "Rhino", Door(1100, 300),
                Element("Wall", 60, 300, ""), Element("Player", 60, 240, ""),
                Element("Wall", 300, 500, ""), Element("Wall", 340, 500, ""), Element("Wall", 380, 500, ""), Element("Wall", 420, 500, ""),
                Rhino(360, 460, 0, 0, 1000), Rhino(540, 660, 0, 0, 1000), Rhino(200, 660, 0, 0, 10));
            LevelController lc = new LevelController(new LevelParser(1));
            RhinoController[] rhinos = new RhinoController[3];
            foreach (RhinoController c in lc.Level.EnemyTable.Values)
                rhinos[c.Rhino.X > 500 ? 1 : c.Rhino.Y < 600 ? 0 : 2] = c;
            float[] farthest = new float[3];
            bool[] turned = new bool[3];

            for (int i = 0; i < 80; i++)
            {
                Run(lc, 1);
                for (int k = 0; k < 3; k++)
                {
                    farthest[k] = System.Math.Max(farthest[k], rhinos[k].Rhino.X);
                    turned[k] |= rhinos[k].Rhino.direction != 0;
                }
            }

            Assert.True(turned[0] && turned[1] && turned[2]);
            Assert.InRange(farthest[0], 400, 422);
            Assert.Equal(460, rhinos[0].Rhino.Y, 0);
            Assert.InRange(farthest[1], 560, 580);
            Assert.InRange(farthest[2], 210, 218);
            Assert.False(lc.Failed);
        }

        [Fact]
        public void RhinoChargesIsShieldedInFrontAndDiesFromBehind()
        {
            // Facing left, at the player: it charges and the ball bounces off its shield.
            WriteLevel(1, 20, 620, "Rhino", Door(1100, 300), Rhino(500, 660, 1));
            LevelController lc = new LevelController(new LevelParser(1));
            Player player = lc.Level.PlayerController.Player;
            RhinoController rhino = null;
            foreach (RhinoController c in lc.Level.EnemyTable.Values)
                rhino = c;

            Run(lc, 2);
            Assert.Equal(-3, rhino.Rhino.Velocity.X, 2);

            Throw(lc, new Vector2(480, 640));
            Run(lc, 14);
            Assert.True(lc.Level.BallController.Ball.Velocity.X < 0, "bounced back");
            Assert.Single(lc.Level.EnemyTable);
            Assert.False(rhino.shattered);
            Assert.Equal(0, player.Charge);

            // A super-charged ball breaks the shield and bounces. Space can't be pressed here, so
            // the cooldown that process sets on a super charge is set after the throw.
            lc.CatchBallRC();
            Throw(lc, new Vector2(rhino.Rhino.X, 640));
            player.SuperChargeCooldown = 25;
            Run(lc, 12);
            Assert.True(rhino.shattered);
            Assert.Single(lc.Level.EnemyTable);
            Assert.True(lc.Level.BallController.Ball.Velocity.X < 0, "bounced back");

            // Once the shield is broken, an ordinary ball kills it from the front.
            lc.CatchBallRC();
            player.SuperChargeCooldown = 0;
            Throw(lc, new Vector2(rhino.Rhino.X, 640));
            Run(lc, 10);
            Assert.Empty(lc.Level.EnemyTable);
            Assert.Equal(1, player.Charge);

            // Facing right, away from the player: the ball kills it from behind.
            WriteLevel(2, 20, 620, "Rhino", Door(1100, 300), Rhino(500, 660, 0));
            lc = new LevelController(new LevelParser(2));
            Throw(lc, new Vector2(480, 640));
            Run(lc, 20);
            Assert.Empty(lc.Level.EnemyTable);
            Assert.Equal(1, lc.Level.PlayerController.Player.Charge);
        }
    }
}
