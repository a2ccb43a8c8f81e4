using Microsoft.Xna.Framework;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;

namespace Beck
{
    /// <summary>
    /// An enemy abstract controller class
    /// 
    /// To reiterate what is metioned in the ObectController.cs, the reason
    /// for seperate classes is due to our wanting to seperate view and
    /// physical calculatons. These enemy controller classes are abstractions
    /// for all enemys; all that is required is to implement basic
    /// functions.
    /// </summary>
    public abstract class EnemyController : ObjectController
    {
        /// <summary>
        /// Subclasses assign this from their own typed model; it stays null until they do.
        /// </summary>
        private Enemy enemy;                                // The enemy it controls
        /// <summary>
        /// Request for removal, read by the owner; the base constructor always starts it false.
        /// </summary>
        public bool timeToDie;                              // Should it selfdestruct

        public Enemy Enemy
        {
            get { return enemy; }
            set { this.enemy = value; }
        }

        public EnemyController() {
            timeToDie = false;
        }

    }
}
