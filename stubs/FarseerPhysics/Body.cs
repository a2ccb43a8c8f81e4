// Stand-in for the FarseerPhysics library, written for this game from its callers in src/.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Static bodies never move, kinematic bodies move only by their velocity, dynamic bodies also
    /// fall and are pushed by forces and contacts.
    /// </summary>
    public enum BodyType
    {
        Static,
        Kinematic,
        Dynamic
    }

    /// <summary>
    /// A rigid body in sim units. Rotation is stored but shapes stay axis-aligned.
    /// </summary>
    public class Body
    {
        public BodyType BodyType;
        public Vector2 Position;
        public float Rotation;
        public Vector2 LinearVelocity;
        public float Mass;
        public float Inertia;
        public float GravityScale = 1f;
        public bool IgnoreGravity;
        public bool IsBullet;
        public bool FixedRotation;
        public object UserData;

        internal World World;
        internal List<Fixture> FixtureList = new List<Fixture>();
        internal Vector2 Force;
        internal bool Disposed;

        public Body(World world, Vector2 position, float rotation, object userData)
        {
            World = world;
            Position = position;
            Rotation = rotation;
            UserData = userData;
            world.AddBody(this);
        }

        /// <summary>
        /// Sets the friction of every fixture the body has now.
        /// </summary>
        public float Friction
        {
            set
            {
                foreach (Fixture f in FixtureList)
                    f.Friction = value;
            }
        }

        public void ResetDynamics()
        {
            LinearVelocity = Vector2.Zero;
            Force = Vector2.Zero;
        }

        /// <summary>
        /// The force acts over the next step only.
        /// </summary>
        public void ApplyForce(Vector2 force)
        {
            Force += force;
        }

        public Fixture CreateFixture(Shape shape)
        {
            return CreateFixture(shape, null);
        }

        public Fixture CreateFixture(Shape shape, object userData)
        {
            Fixture fixture = new Fixture(this, shape, userData, World.NextFixtureId());
            FixtureList.Add(fixture);
            if (shape.Density > 0)
                ResetMass();
            return fixture;
        }

        public void DestroyFixture(Fixture fixture)
        {
            FixtureList.Remove(fixture);
            World.RemoveContacts(fixture);
            if (fixture.Shape.Density > 0)
                ResetMass();
        }

        /// <summary>
        /// Takes the body out of the world at once, with its contacts.
        /// </summary>
        public void Dispose()
        {
            if (Disposed)
                return;
            Disposed = true;
            World.RemoveBody(this);
        }

        // The mass is the density times the area of the fixtures.
        private void ResetMass()
        {
            float mass = 0;
            foreach (Fixture f in FixtureList)
                mass += f.Shape.Density * f.Shape.Area;
            Mass = mass;
        }

        // The bounds of all fixtures, in world sim units.
        internal Vector2 Min
        {
            get
            {
                Vector2 min = new Vector2(float.MaxValue);
                foreach (Fixture f in FixtureList)
                    min = Vector2.Min(min, f.Min);
                return min;
            }
        }

        internal Vector2 Max
        {
            get
            {
                Vector2 max = new Vector2(float.MinValue);
                foreach (Fixture f in FixtureList)
                    max = Vector2.Max(max, f.Max);
                return max;
            }
        }
    }
}
