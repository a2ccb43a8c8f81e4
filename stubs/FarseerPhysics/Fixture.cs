// Stand-in for the FarseerPhysics library, written for this game from its callers in src/.
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// A shape attached to a body, with its own user data, friction and restitution.
    /// </summary>
    public class Fixture
    {
        public Body Body;
        public Shape Shape;
        public object UserData;
        public float Friction = 0.2f;
        public float Restitution;

        // Unique within the world; names the pair in the contact table.
        internal int Id;

        internal Fixture(Body body, Shape shape, object userData, int id)
        {
            Body = body;
            Shape = shape;
            UserData = userData;
            Id = id;
        }

        internal Vector2 Min
        {
            get { return Body.Position + Shape.LocalMin; }
        }

        internal Vector2 Max
        {
            get { return Body.Position + Shape.LocalMax; }
        }
    }
}
