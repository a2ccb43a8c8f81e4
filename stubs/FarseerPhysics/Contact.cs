// Stand-in for the FarseerPhysics library, written for this game from its callers in src/.
using FarseerPhysics.Dynamics;

namespace FarseerPhysics.Dynamics.Contacts
{
    /// <summary>
    /// Two touching fixtures of two bodies. It lasts from BeginContact until they separate.
    /// </summary>
    public class Contact
    {
        public Fixture FixtureA;
        public Fixture FixtureB;

        // What BeginContact answered: true collides, false passes through.
        internal bool Enabled;

        internal Contact(Fixture a, Fixture b)
        {
            FixtureA = a;
            FixtureB = b;
        }
    }
}
