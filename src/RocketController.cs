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
    /// Rocket controller.
    /// 
    /// Takes care of the rocket model movement.
    /// </summary>
    public class RocketController : ObjectController
    {
        private Rocket rocket;      // The rocket it controls
        public bool timeToDie;      // Flag to return to pool (asking for selfdestruction)
        public bool ricoed;         // Flag that it already ricoed off chuck

        public Rocket Rocket
        {
            get { return rocket; }
            set { this.rocket = value; }
        }

        /// <summary>
        /// A new rocket starts live and not yet ricocheted.
        /// </summary>
        public RocketController(Rocket rocket)
        {
            this.Rocket = rocket;
            timeToDie = false;
            ricoed = false;
        }

        public override void Remake()
        {

        }

        public override void SelfDestruct()
        {
            Rocket.Body.Dispose();
        }

        public override void Update()
        {
            // Convert from sim units to pixels. The rotation below is 0 when moving straight down
            // (+Y); moving right, at (1, 0), gives -π/2.
            Rocket.Position = ConvertUnits.ToDisplayUnits(Rocket.Body.Position);

            // Finds rotation based on velocity characteristcs
            Rocket.Rotation = -(float)System.Math.Atan2(Rocket.Velocity.X, Rocket.Velocity.Y);
            
            // Smoke trail animation update
            Rocket.AnimFrameX += Rocket.AnimationSpeed;
            // Subtracting rather than zeroing keeps the fractional part, so frames stay evenly
            // paced across the wrap.
            if (Rocket.AnimFrameX >= Rocket.NumAnimFrames)
            {
                Rocket.AnimFrameX -= Rocket.NumAnimFrames;
            }

            // Decremented on every update with no lower clamp, so it keeps going below zero after
            // it runs out.
            Rocket.ReboundCooldown -= 1;
        }

        public override void Draw(GameCanvas canvas)
        {
            canvas.DrawRocket(Rocket.Position, Color.White, Rocket.Velocity, (int)Rocket.AnimFrameX);
        }


    }
}
