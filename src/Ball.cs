using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using FarseerPhysics;
using FarseerPhysics.Factories;

namespace Beck
{
    /// <summary>
    /// A ball model for Chunk
    /// 
    /// A ball which extends ObjectModel, giving it a Farseer body
    /// and Fixture. It has a timer which controls it's collisions
    /// with the player.
    /// </summary>
    public class Ball : ObjectModel
    {
        public int timer;                           // Used for timing collisions with player
        public Vector2 throwVelocity;               // Velocity for throwing it
        public bool superCharge;                    // Flag for a superCharged ball
        private float animationSpeed = 0.25f;       // Animation speed for it's "spinning" or "bouncing"
        private int numAnimFrames = 3;              // Number of animation frames
        private float animFrameY;                   // Current animation frame
        public Vector2 teleportLocation;            // Where the teleport animation is shown
        public bool teleport_on;                    // Is the teleport animation running
        private float tele_animFrameX;              // Current teleport animation frame
        private int tele_numAnimFrames = 5;         // Number of teleport animation frames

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

        public float AnimFrameY
        {
            get { return animFrameY; }
            set { animFrameY = value; }
        }

        public int TeleNumAnimFrames
        {
            get { return tele_numAnimFrames; }
            set { tele_numAnimFrames = value; }
        }

        public float TeleAnimFrameX
        {
            get { return tele_animFrameX; }
            set { tele_animFrameX = value; }
        }

        /// <summary>
        /// The position is in display pixels; the body is placed at the converted sim-unit point.
        /// </summary>
        public Ball(Vector2 position, World world)
            : base(position,
                0) // Rotation is 0 because fixedRotation is true
        {
            // Collision handlers match this string to recognise the ball.
            Tag = "Ball";   // Tag for collision engine

            this.Position = position;

            this.Body = new Body(world,
                ConvertUnits.ToSimUnits(position),
                0,
                this
                );
            // Bullet mode gives continuous collision, so a fast throw does not pass through thin
            // terrain between steps.
            this.Body.IsBullet = true;
			this.Body.BodyType = BodyType.Dynamic;
            this.Body.Mass = 2;
            this.Body.Inertia = 0.1f;
			this.Body.Friction = 0.1f;

            // Creates a fixture for the ball using
            Vertices ballShape = PolygonTools.CreateRectangle(
                ConvertUnits.ToSimUnits(4),
                ConvertUnits.ToSimUnits(4)
            );

            PolygonShape p = new PolygonShape(ballShape, 0.5f);

            // Both fixtures share one shape. This one carries null user data and the next carries
            // the Ball, so contact code reading user data finds the ball only through the second.
            this.Body.CreateFixture(p, null);
            Fixture fixture = this.Body.CreateFixture(p, this);
            fixture.Friction = 0.01f;
            // Farseer uses the larger restitution of a pair, so against zero-restitution terrain a
            // 10 m/s hit rebounds at about 6.9 m/s.
            fixture.Restitution = 0.69f;

            // Stays zero until a throw sets it.
            throwVelocity = Vector2.Zero;
            teleport_on = false;

    }
    }
}
