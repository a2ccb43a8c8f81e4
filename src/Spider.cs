/*
 * Spider enemy model: a dynamic body with a square, high-friction fixture, plus the patrol,
 * orientation, firing and animation fields that SpiderController reads and writes each update.
 */
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;

namespace Beck
{
    public class Spider : Enemy
    {
        private float animationSpeed = 0.25f;
        /// <summary>
        /// Values 0 to 3 put the firing point above, right of, below or left of the center and
        /// select the patrol axis.
        /// </summary>
        public int orientation;
        /// <summary>
        /// X and Y are the patrol steps left in each direction. Each step moves one from one to the
        /// other, so their sum stays fixed, and (0, 0) means no patrol.
        /// </summary>
        public Vector2 spiderBounds;
        /// <summary>
        /// 0 spends spiderBounds.X and faces LeftRight 1; 1 spends Y and faces LeftRight 0.
        /// </summary>
        public int direction;
        /// <summary>
        /// Counts the updates left before the next shot; the 600 set here is replaced by
        /// SpiderController's interval.
        /// </summary>
        public int fire_time;
        /// <summary>
        /// Nonzero while a shot animates; the controller sets it to 4, the frame at which the
        /// animation ends.
        /// </summary>
        public int isFiring;
        private Vector2 firingPoint;
        public bool fire_now;

        private int state;
        private int leftRight;
        private int prevState;

        private int numAnimFrames = 4;
        private float animFrameX;
        private float animFrameY;


        public Vector2 FiringPoint
        {
            get { return firingPoint; }
            set { firingPoint = value; }
        }

        public Spider(Vector2 position, World world, Vector2 bounds, int type)
            : base(position, world)
        {
            Tag = "Spider";
            Position = position;

            Body = new Body(world, FarseerPhysics.ConvertUnits.ToSimUnits(Position), 0, this);
            Body.BodyType = BodyType.Dynamic;

            // Dimension is 8 by 8, apart from the fixture, whose half-extents of 12 display units
            // make it 24 square.
            Dimension = new Vector2(8, 8);
            Vertices polygon = PolygonTools.CreateRectangle(FarseerPhysics.ConvertUnits.ToSimUnits(12), FarseerPhysics.ConvertUnits.ToSimUnits(12));
            PolygonShape shape = new PolygonShape(polygon, 0.5f);
            Fixture = Body.CreateFixture(shape, this);
            Fixture.Friction = 100;
            Fixture.Restitution = 0;
            // The huge mass keeps collisions from shoving the spider. It is set after the fixture,
            // whose density would set the mass again. Its controller sets its speed each update.
            Body.Mass = 10000;
            Body.Inertia = 1;

            spiderBounds = bounds;
            orientation = type;
            fire_time = 600;
            direction = 0;
            fire_now = false;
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

        public int LeftRight
        {
            get { return leftRight; }
            set { leftRight = value; }
        }

        public int PrevState
        {
            get { return prevState; }
            set { prevState = value; }
        }



    }
}
