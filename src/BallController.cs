/*
 * Drives one Ball each frame. Update copies the physics body's position into display units, counts
 * the ball's collision timer down to zero, advances the looping spin animation and plays the
 * teleport animation once. drawTeleport starts that teleport animation where the ball is now, and
 * Draw renders the ball shifted by 4 pixels. Ball must be set before any other member runs,
 * because every method uses it.
 */
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Beck
{
    /// <summary>
    /// Ball controller
    /// 
    /// Controller for ball mainly reads in mouse input and deals with 
    /// all user input. Also updates direction
    /// </summary>
    public class BallController : ObjectController
    {
        private Ball ball;                      // The ball it controls 

        public Ball Ball
        {
            get { return ball; }
            set { this.ball = value; }
        }

        public BallController()
            : base()
        {
        }

        public override void Remake()
        {

        }

        public override void SelfDestruct()
        {
            Ball.Body.Dispose();
        }

        public override void Update()
        {
            Ball.Position = ConvertUnits.ToDisplayUnits(Ball.Body.Position);
            // Drops by one per Update and then holds at 0. A timer set to N elsewhere reads 0
            // after N updates.
            Ball.timer--;       // Collision timer
            if (Ball.timer < 0)
            {
                Ball.timer = 0;
            }
            // The spin frame wraps around. At speed 0.25 over 3 frames it goes 2.75 to 3.0, which
            // wraps to 0.0, so each frame shows for four updates.
            Ball.AnimFrameY += Ball.AnimationSpeed;
            if (Ball.AnimFrameY >= Ball.NumAnimFrames)
            {
                Ball.AnimFrameY -= Ball.NumAnimFrames;
            }

            if (Ball.teleport_on == true)
            {
                Ball.TeleAnimFrameX += Ball.AnimationSpeed;
                // Unlike the spin, the teleport animation runs only once. At 0.25 over 5 frames it
                // reaches 5 on the 20th update after drawTeleport, then turns itself off.
                if(Ball.TeleAnimFrameX >= Ball.TeleNumAnimFrames){
                    Ball.TeleAnimFrameX -= Ball.TeleNumAnimFrames;
                    Ball.teleport_on = false;
                }
            }

        }

        public void drawTeleport()
        {
            Ball.teleport_on = true;
            // Saves the position at the moment of the call, so the effect stays in place while the
            // ball keeps moving.
            Ball.teleportLocation = Ball.Position;
            Ball.TeleAnimFrameX = 0;
        }

        public override void Draw(GameCanvas canvas)
        {
            Vector2 newPos = new Vector2(Ball.Position.X - 4, Ball.Position.Y - 4);

            // Draw Ball
            canvas.DrawBall(newPos, Color.White, Ball.Velocity, (int)Ball.AnimFrameY, Ball.superCharge);
        }


    }
}
