using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics;

namespace Beck
{
    /// <summary>
    /// Launcehr model
    /// 
    /// Used for the terrain, it just sits there.
    /// </summary>
    public class Launcher : Enemy
    {
        /// <summary>
        /// Constructor
        /// 
        /// Calls the Enmies contructor
        /// </summary>
        public Launcher(Vector2 position, World world) : base(position,world)
        {
        }

    }
}
