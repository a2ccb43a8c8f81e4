/*
 * Rocket projectile model: a kinematic, gravity-free body with a small rectangle fixture and a
 * travel direction. It also holds a rebound cooldown that starts at its maximum of 15, and its own
 * animation counters of 3 frames at 0.25 per update.
 */
using Microsoft.Xna.Framework;

using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;

namespace Beck
{
    public class Rocket : ObjectModel
    {
        private Vector2 rocketDirection;

        public const float ROCKET_SPEED = 5;

        public const int maxReboundCooldown = 15;
        private float animationSpeed = 0.25f;
        private int numAnimFrames = 3;
        private float animFrameX;
        private int reboundCooldown;

        public float rot;

        public Vector2 RocketDirection
        {
            get { return rocketDirection; }
            set { rocketDirection = value; }
        }

        public int ReboundCooldown
        {
            get { return reboundCooldown; }
            set { reboundCooldown = value; }
        }

        public Rocket(Vector2 position, Vector2 direction, World world)
            : base(position, 0)
        {
            Tag = "Rocket";
            // The body is placed at the display position converted to simulation units, with the
            // rocket as user data. Being kinematic, it moves only by its set velocity.
            Body = new Body(world, FarseerPhysics.ConvertUnits.ToSimUnits(Position), 0, this);
            Body.BodyType = BodyType.Kinematic;
            Body.IgnoreGravity = true;
            Body.Mass = 1;
            Body.Inertia = 1;

            reboundCooldown = maxReboundCooldown;

            // Half-extents of 4 and 6 display units make an 8 by 12 fixture of density 1.
            Vertices polygon = PolygonTools.CreateRectangle(FarseerPhysics.ConvertUnits.ToSimUnits(4), FarseerPhysics.ConvertUnits.ToSimUnits(6));
            PolygonShape shape = new PolygonShape(polygon, 1);
            Fixture = Body.CreateFixture(shape, this);
        }

        public float AnimationSpeed
        {
            get { return animationSpeed; }
            set { animationSpeed = value; }
        }

        public int NumAnimFrames
        {
            get { return numAnimFrames; }
            set { numAnimFrames = value; }
        }

        public float AnimFrameX
        {
            get { return animFrameX; }
            set { animFrameX = value; }
        }
    }
}
