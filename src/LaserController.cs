/*
 * Keeps a Laser's display position in step with its physics body, sets its rotation from its
 * travel direction, and draws it by position and direction.
 */
using Microsoft.Xna.Framework;

namespace Beck
{
    public class LaserController : ObjectController
    {
        private Laser laser;

        public Laser Laser
        {
            get { return laser; }
            set { laser = value; }
        }

        public LaserController(Laser laser)
        {
            this.Laser = laser;
        }

        public override void Remake()
        {
        }

        public override void SelfDestruct()
        {
            Laser.Body.Dispose();
        }

        public override void Update()
        {
            Laser.Position = FarseerPhysics.ConvertUnits.ToDisplayUnits(Laser.Body.Position);

            Vector2 vecDir = Laser.LaserDirection;
            float rotOut = 0.0f;

            // X is tested first, so only the X sign matters for a diagonal. Left gives PiOver2,
            // right gives -PiOver2 and (0, -1) gives Pi, while (0, 1) or a zero vector keep 0.
            if (vecDir.X < 0)
            {
                rotOut = MathHelper.PiOver2;
            }
            else if (vecDir.X > 0)
            {
                rotOut = -MathHelper.PiOver2;
            }
            else if (vecDir.Y < 0)
            {
                rotOut = MathHelper.Pi;
            }

            Laser.Rotation = rotOut;

        }
        public override void Draw(GameCanvas canvas)
        {
            canvas.DrawLaser(Laser.Position, Color.White, Laser.LaserDirection);
        }
    }
}
