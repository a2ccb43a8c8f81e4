/*
 * Animates a Door: each Update copies its body position into display units and advances a looping
 * frame counter, whose whole part Draw uses as the frame index.
 */
using Microsoft.Xna.Framework;

namespace Beck
{
    public class DoorController : ObjectController
    {
        private Door door;

        public Door Door
        {
            get { return door; }
            set { door = value; }
        }

        public DoorController()
        {
        }

        public override void Remake()
        {
        }

        public override void SelfDestruct()
        {
            Door.Body.Dispose();
        }

        public override void Update()
        {
            Door.Position = FarseerPhysics.ConvertUnits.ToDisplayUnits(Door.Body.Position);

            Door.animFrameX += Door.animationSpeed;

            // Subtracting keeps the fraction; for example, with 4 frames, a counter of 3.9 plus
            // speed 0.3 gives 4.2, which wraps to 0.2.
            if (Door.animFrameX >= Door.numAnimFrames)
            {
                Door.animFrameX -= Door.numAnimFrames;
            }
        }
        public override void Draw(GameCanvas canvas)
        {
            canvas.DrawDoor(Door.Position, Color.White, (int)Door.animFrameX);
        }
    }
}
