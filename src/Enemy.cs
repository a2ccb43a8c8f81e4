/*
 * Abstract enemy base that adds only a readable and writable charge bounty and forwards the
 * position, with a second argument of 0.0f, to ObjectModel.
 */
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
namespace Beck
{
    public abstract class Enemy : ObjectModel
    {
        private int chargeBounty;
        public int ChargeBounty
        {
            get
            {
                return this.chargeBounty;
            }
            set
            {
                this.chargeBounty = value;
            }
        }
        public Enemy(Vector2 position, World world) : base(position, 0.0f)
        {
            
        }
    }
}
