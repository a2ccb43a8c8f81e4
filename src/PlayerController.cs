/*
 * Drives the player each update: it starts from the body's velocity, adds input acceleration that
 * differs on the ground and in the air, and writes the velocity back to the body. It then syncs
 * the display position, rebuilds the foot and wall probe rays, clamps counters, and sets grounded,
 * jumping and wall-jump flags. determineStates picks an animation state; a new state restarts the
 * frame counter with a new frame count before determineFrameY picks the sprite row. Draw
 * alternates its calls between the player sprite and the battery gauge.
 */
using Microsoft.Xna.Framework;
using System.Xml.Serialization;

using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;

using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;

using FarseerPhysics.Common;
using FarseerPhysics.Controllers;

namespace Beck
{
    public class PlayerController : ObjectController
    {
        private const float PLAYER_MAX_SPEED = 8;
        private Player player;
        public PlayerInput playerInput;

        public double throw_ang = 0.0f;

        public bool has_ball;

        public bool sec;

        public bool guiLevel;

        public Player Player
        {
            get { return player; }
            set { player = value; }
        }

        public PlayerController(PlayerInput pi)
        {
            playerInput = pi;
            has_ball = true;
            sec = false;
            guiLevel = true;
        }

        public override void Remake()
        {
            // The old fixture is destroyed first so the body never holds two shapes. The new one
            // takes the controller, not the Player, as user data.
            if (Player.Fixture != null)
            {
                Player.Body.DestroyFixture(Player.Fixture);
            }

            // CreateRectangle takes half-extents, so the rectangle matches Dimension; for example,
            // (16, 32) gives 16 by 32.
            Vertices polygon = PolygonTools.CreateRectangle(Player.Dimension.X / 2, Player.Dimension.Y / 2);
            PolygonShape shape = new PolygonShape(polygon, Player.Density);
            Player.Fixture = Player.Body.CreateFixture(shape, this);
            Player.Fixture.Friction = Player.Friction;
            Player.Fixture.Restitution = Player.Restitution;
            Player.IsDirty = false;
        }

        public override void SelfDestruct()
        {
            Player.Body.Dispose();
        }

        public override void Update()
        {
            // time_in grows by 8 every update, dead or not, and goes to both player draw calls.
            Player.time_in += 8;

            if (Player.isDead)
            {
                // The zero is written to the body below, so a dead player's body stops.
                Player.Velocity = Vector2.Zero;
            }
            else
            {
                Player.Velocity = Player.Body.LinearVelocity;

                // Acceleration stuff
                // horizontal direction

                // horizontal speed apply
                if (player.IsGrounded) // max speed up or down
                {
                    // IsGrounded is read before this update recomputes it below. On the ground, a
                    // held direction adds 0.65 per update up to MAX_SPEED. With no input, speed
                    // drops to 30% each update, e.g. 5 to 1.5 to 0.45.
                    if (playerInput.Movement == 1)
                        Player.VX = System.Math.Min(Player.MAX_SPEED, Player.VX + 0.65f);
                    else if (playerInput.Movement == -1)
                        Player.VX = System.Math.Max(-Player.MAX_SPEED, Player.VX - 0.65f);
                    else
                        Player.VX = Player.VX * 0.3f;

                    if (Player.stopCheck == 1) //set stopcheck to 0 when the player is grounded, only run once
                    {
                        Player.stopCheck = 0;
                    }

                }
                else // air movement
                {
                    // In the air the push is weaker, 0.3 right and 0.35 left. Speed decays by
                    // 0.05% per update whether or not a key is held, and there is no other
                    // braking.
                    if (playerInput.Movement == 1)
                        Player.VX = System.Math.Min(Player.MAX_SPEED, Player.VX + 0.3f);
                    else if (playerInput.Movement == -1)
                        Player.VX = System.Math.Max(-Player.MAX_SPEED, Player.VX - 0.35f);
                    Player.VX = Player.VX * 0.9995f;
                }
            }

            Player.Body.LinearVelocity = Player.Velocity;

            // Falling (positive VY) sets the gravity scale to 0.95 and clears stopCheck; this
            // method never sets the scale back.
            if (Player.VY > 0)
            {
                Player.Body.GravityScale = 0.95f;
                Player.stopCheck = 0;
            }

            if (Player.disabled)
            {
                // Only the display position moves off-screen; the body stays where it is.
                Player.Position = new Vector2(-1000f, -1000f);
            }
            else
            {
                Player.Position = FarseerPhysics.ConvertUnits.ToDisplayUnits(Player.Body.Position);
            }

            // update ray values
            Player.leftRayStart = new Vector2(Player.X - Player.Width, Player.Y + Player.Height);
            // Foot rays start at the bottom corners (X minus or plus Width, Y plus Height) and
            // reach 3 units straight down.
            Player.leftRayEnd = Player.leftRayStart + new Vector2(0.0f, 3f);

            Player.rightRayStart = new Vector2(Player.X + Player.Width, Player.Y + Player.Height);
            Player.rightRayEnd = Player.rightRayStart + new Vector2(0.0f, 3f);

            Player.leftWallRayStart = new Vector2(Player.X - Player.Width, Player.Y + Player.Height);
            // Wall rays reach 3 units outward from the same bottom corners; their ends are built
            // from the foot ray starts, which hold the same points.
            Player.leftWallRayEnd = Player.leftRayStart + new Vector2(-3f, 0f);

            Player.rightWallRayStart = new Vector2(Player.X + Player.Width, Player.Y + Player.Height);
            Player.rightWallRayEnd = Player.rightRayStart + new Vector2(3f, 0f);

            // The super-charge cooldown counts down by one per update and stops at 0; Charge is
            // capped at 6 but has no lower bound here.
            Player.SuperChargeCooldown -= 1;

            if (Player.SuperChargeCooldown < 0)
            {
                Player.SuperChargeCooldown = 0;
            }

            if (Player.Charge >= 6)
            {
                Player.Charge = 6;
            }

            // Either foot on the ground counts as grounded, and IsJumping is set to the opposite.
            if (Player.leftFootGrounded || Player.rightFootGrounded)
            {
                Player.IsGrounded = true;
                Player.IsJumping = false;
            }
            else
            {
                Player.IsGrounded = false;
                Player.IsJumping = true;
            }

            // Touching a left wall in the air allows a jump to the right, and a right wall allows
            // one to the left.
            if (!Player.IsGrounded && Player.leftTouchingWall)
            {
                Player.canWallJumpRight = true;
            }
            else
            {
                Player.canWallJumpRight = false;
            }

            if (!Player.IsGrounded && Player.rightTouchingWall)
            {
                Player.canWallJumpLeft = true;
            }
            else
            {
                Player.canWallJumpLeft = false;
            }

            Player.jumpTimer--;
            if (Player.jumpTimer < 0)
                Player.jumpTimer = 0;

            determineStates();

            // A new state restarts its animation at frame 0 with that state's frame count.
            if (Player.PrevState != Player.State)
            {
                Player.AnimFrameX = 0;
                Player.PrevState = Player.State;
                resetNumFrames();
            }

            if (Player.State == 0)
            {
                Player.AnimationSpeed = 0.15f;
            }
            else
            {
                Player.AnimationSpeed = 0.25f;
            }

            Player.AnimFrameX += Player.AnimationSpeed;

            if (Player.AnimFrameX >= Player.NumAnimFrames)
            {
                // A throw lasts one pass of its animation: 3 frames at 0.25 end after 12 updates,
                // when the wrap clears IsThrowing.
                if (Player.IsThrowing)
                {
                    Player.IsThrowing = false;
                }

                Player.AnimFrameX -= Player.NumAnimFrames;
            }

            determineFrameY();
        }

        public void determineFrameY()
        {
            if (Player.State == 0) // idle
            {
                Player.AnimFrameY = 0;
            }

            if (Player.State == 1) // running
            {
                Player.AnimFrameY = 1;
            }

            if (Player.State == 2) // jumping up
            {
                Player.AnimFrameY = 2;
            }

            if (Player.State == 3) // jumping down
            {
                Player.AnimFrameY = 3;
            }

            if (Player.State == 4) // throwing
            {
                Player.AnimFrameY = 7;

                // Multiplying by 100 keeps the sign, so positive angles use row 8, negative angles
                // row 9, and exactly zero row 7.
                if (throw_ang*100 > 0)
                {
                    Player.AnimFrameY = 8;
                }
                if (throw_ang*100 < 0)
                {
                    Player.AnimFrameY = 9;
                }

            }

            if (Player.State == 5) // wall jump
            {
                Player.AnimFrameY = 4;
            }
        }

        public void resetNumFrames()
        {
            if (Player.State == 0) // idle
            {
                Player.NumAnimFrames = 8;
            }

            if (Player.State == 1) // running
            {
                Player.NumAnimFrames = 8;
            }

            if (Player.State == 2) // jumping up
            {
                Player.NumAnimFrames = 1;
            }

            if (Player.State == 3) // jumping down
            {
                Player.NumAnimFrames = 1;
            }


            if (Player.State == 4) // throwing
            {
                Player.NumAnimFrames = 3;
            }

            if (Player.State == 5) // wall jump
            {
                Player.NumAnimFrames = 1;
            }
        }

        /// <summary>
        /// Later checks override earlier ones, so a wall jump (right over left) beats throwing,
        /// which beats the jump and ground states. Facing (LeftRight 1 for right, 0 for left)
        /// follows horizontal velocity beyond plus or minus 0.2. It keeps its value in between and
        /// is frozen while throwing.
        /// </summary>
        public void determineStates()
        {
            if (!Player.IsThrowing)
            {
                if (Player.Body.LinearVelocity.X > 0.2f)
                {
                    Player.LeftRight = 1;
                }
                else if (Player.Body.LinearVelocity.X < -0.2f)
                {
                    Player.LeftRight = 0;
                }
            }

            if (Player.IsJumping)
            {
                if (Player.Body.LinearVelocity.Y < 0) //Jump Up
                {
                    Player.State = 2;
                }
                else //Jump Down
                {
                    Player.State = 3;
                }
            }

            else if (Player.IsGrounded)
            {
                // Running needs horizontal speed above 1, while facing turns at 0.2, so between
                // those values the player stands idle but can still turn.
                if (Player.Body.LinearVelocity.X > 1 || Player.Body.LinearVelocity.X < -1) //Running
                {
                    Player.State = 1;
                }

                else //IDLE
                {
                    Player.State = 0;
                }
            }

            if (Player.IsThrowing)
            {
                Player.State = 4;
            }

            if (Player.canWallJumpLeft)
            {
                Player.State = 5;
                Player.LeftRight = 0;
            }

            if (Player.canWallJumpRight)
            {
                Player.State = 5;
                Player.LeftRight = 1;
            }
        }

        /// <summary>
        /// Calls alternate through sec: one draws the player, the next draws the battery gauge if
        /// guiLevel is set. While the player is dead, sec stays false, so neither is drawn.
        /// </summary>
        public override void Draw(GameCanvas canvas)
        {
            if (!sec)
            {
                if (!Player.isDead)
                {
                    if (Player.State == 4 || has_ball)
                    {
                        canvas.DrawPlayer(Player.Position, Color.White, (int)Player.AnimFrameX, Player.NumAnimFrames, (int)Player.AnimFrameY, Player.LeftRight, Player.time_in);
                    }
                    else {
                        canvas.DrawPlayerNoBall(Player.Position, Color.White, (int)Player.AnimFrameX, Player.NumAnimFrames, (int)Player.AnimFrameY, Player.LeftRight, Player.time_in);
                    }
                    sec = true;
                }
            }
            else
            {
                if (guiLevel)
                    canvas.DrawBattery(Color.White, Player.Charge);
                sec = false;
            }
        }
    }
}
