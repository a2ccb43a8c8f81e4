/*
 * Builds an elephant enemy as a kinematic Farseer body with one rectangular fixture whose shape
 * and starting rotation depend on an integer type code, and keeps public animation and firing
 * fields for other code to read and change. The constructor passes the position to Enemy, then
 * creates the body at that position converted to simulation units, and attaches the fixture with
 * this object as its user data. It records the type and the initial firing values last. Separate
 * frame counters for the body and the trunk let the two strips be stepped independently.
 */
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Collision.Shapes;
using Microsoft.Xna.Framework;

namespace Beck
{
    // Class containing data about an Elephant enemy
    public class Elephant : Enemy
    {
        /// <summary>
        /// Type code from the constructor; 0 and 2 select the wider hitbox, and the value also
        /// scales the starting rotation.
        /// </summary>
        public int ele_type;
        public int recharge;
        public float radius;
        public float rotation;
        public int isFiring;
        public bool fire_now;
        private int state;
        private int prevState;

        //animation member variables
        private float animFrameX;
        private float animFrameY;
        private float animFrameTrunkX;
        private float animFrameTrunkY;
        /// <summary>
        /// Defaults are one frame for the body strip, one for the trunk strip and a speed of .25,
        /// until callers change them through the properties.
        /// </summary>
        private float animationSpeed = .25f;
        private int numAnimFrames = 1;
        private int numAnimFramesTrunk = 1;

        // Getters and setters
        public float AnimationSpeed
        {
            get
            {
                return this.animationSpeed;
            }
            set
            {
                this.animationSpeed = value;
            }
        }

        public int NumAnimFrames
        {
            get
            {
                return this.numAnimFrames;
            }
            set
            {
                this.numAnimFrames = value;
            }
        }

        public int NumAnimFramesTrunk
        {
            get
            {
                return this.numAnimFramesTrunk;
            }
            set
            {
                this.numAnimFramesTrunk = value;
            }
        }

        public float AnimFrameX
        {
            get
            {
                return this.animFrameX;
            }
            set
            {
                this.animFrameX = value;
            }
        }

        public float AnimFrameY
        {
            get
            {
                return this.animFrameY;
            }
            set
            {
                this.animFrameY = value;
            }
        }

        public float AnimFrameTrunkX
        {
            get
            {
                return this.animFrameTrunkX;
            }
            set
            {
                this.animFrameTrunkX = value;
            }
        }

        public float AnimFrameTrunkY
        {
            get
            {
                return this.animFrameTrunkY;
            }
            set
            {
                this.animFrameTrunkY = value;
            }
        }
        
        public int State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        // Get and set the previous state of the elephant
        public int PrevState
        {
            get
            {
                return this.prevState;
            }
            set
            {
                this.prevState = value;
            }
        }

        // Constructor
        // position - Position of a elephant
        public Elephant(Vector2 position, World world, int type) : base(position, world) 
        {
            this.Tag = "Elephant";
            Position = position;
            // The body is built at the converted position with an angle of 0 and this elephant as
            // its user data.
            Body = new Body(world, FarseerPhysics.ConvertUnits.ToSimUnits(Position), 0.0f, this);

            Body.BodyType = BodyType.Kinematic;
            Body.Mass = 10000;
            Body.Inertia = 1.0f;
            // CreateRectangle takes half-extents, so the default box is 32 by 40 pixels before
            // conversion; types 0 and 2 swap it to 40 by 32.
            Vertices verts = PolygonTools.CreateRectangle(FarseerPhysics.ConvertUnits.ToSimUnits(16), FarseerPhysics.ConvertUnits.ToSimUnits(20));

            if (type == 0 || type == 2)
                verts = PolygonTools.CreateRectangle(FarseerPhysics.ConvertUnits.ToSimUnits(20), FarseerPhysics.ConvertUnits.ToSimUnits(16));

            // Density .5.
            PolygonShape shape = new PolygonShape(verts, .5f);
            // The fixture has this elephant as its user data and the friction and restitution
            // settings.
            Fixture f = Body.CreateFixture(shape,this);
            f.Friction = 100.0f;
            f.Restitution = 0.0f;

            ele_type = type;
            recharge = 0;
            radius = 400f;
            // Each type step adds a further negative quarter turn in radians: type 0 gives 0, type
            // 1 gives -π/2 and type 3 gives -3π/2.
            rotation = -MathHelper.PiOver2 * ele_type;
            fire_now = false;
        }
    }
}
