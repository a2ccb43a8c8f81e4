using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;

namespace Beck
{
    /// <summary>
    /// An enemy with no state or body setup beyond what the Enemy constructor provides.
    /// </summary>
    public class Launcher : Enemy
    {
        public Launcher(Vector2 position, World world)
            : base(position, world)
        {
        }
    }
}
