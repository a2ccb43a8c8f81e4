using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics;

namespace Beck
{
    /// <summary>
    /// Charger model
    /// 
    /// The charger doesn't do much, it is mostly used for the terrain (like: "a wall with twitches"),
    /// so there's not much to it. It's also a class extention example for this game.
    /// </summary>
    public class Charger : Enemy
    {
        /// <summary>
        /// Constructor
        /// 
        /// Calls the Enmies contructor
        /// </summary>
        public Charger(Vector2 position, World world) : base(position,world)
        {
        }

    }
}
