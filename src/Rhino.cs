using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;

namespace Beck
{
    /// <summary>
    /// An enemy that patrols a floor and charges at the player in front of it. direction 0 faces
    /// right and any other value faces left; its shield is in front, so only a ball from behind
    /// kills it until the shield is broken.
    /// </summary>
    public class Rhino : Enemy
    {
        private float animationSpeed = 0.25f;
        public Vector2 rhinoBounds;
        public int direction;

        // Set by LevelController.Raycast from the ray ends below after each update.
        public bool leftGrounded;
        public bool rightGrounded;
        public bool leftObstructed;
        public bool rightObstructed;
        public bool canCharge;

        public Vector2 leftRayStart, leftRayEnd;            // floor ahead on the left
        public Vector2 rightRayStart, rightRayEnd;          // floor ahead on the right
        public Vector2 leftWallRayStart, leftWallRayEnd;    // wall on the left
        public Vector2 rightWallRayStart, rightWallRayEnd;  // wall on the right
        public Vector2 chargeRayStart, chargeRayEnd;        // sight of the player ahead

        private int state;
        private int prevState;

        private int numAnimFrames = 4;
        private float animFrameX;
        private float animFrameY;

        public Rhino(Vector2 position, World world, Vector2 bounds, int direction)
            : base(position, world)
        {
            Tag = "Rhino";
            Position = position;

            Body = new Body(world, FarseerPhysics.ConvertUnits.ToSimUnits(Position), 0, this);
            Body.BodyType = BodyType.Dynamic;

            // A box the size of a terrain tile; Dimension holds its half extents, which the rays
            // start from.
            Dimension = new Vector2(20, 20);
            Vertices polygon = PolygonTools.CreateRectangle(FarseerPhysics.ConvertUnits.ToSimUnits(20), FarseerPhysics.ConvertUnits.ToSimUnits(20));
            PolygonShape shape = new PolygonShape(polygon, 0.5f);
            Fixture = Body.CreateFixture(shape, this);
            Fixture.Friction = 100;
            Fixture.Restitution = 0;
            // As with the spider, the huge mass keeps collisions from shoving the rhino. It is set
            // after the fixture. Its controller sets its speed each update.
            Body.Mass = 10000;
            Body.Inertia = 1;

            // bounds.X and bounds.Y are the steps left to walk to the left and to the right.
            rhinoBounds = bounds;
            this.direction = direction;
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

        public float AnimFrameY
        {
            get { return animFrameY; }
            set { animFrameY = value; }
        }

        public int State
        {
            get { return state; }
            set { state = value; }
        }

        public int PrevState
        {
            get { return prevState; }
            set { prevState = value; }
        }
    }
}
