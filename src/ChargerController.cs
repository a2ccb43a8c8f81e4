/*
 * Controls a Charger that has no behaviour of its own here. Update only converts the body's
 * simulated position into display units, Draw renders nothing, and SelfDestruct disposes the body.
 * Charger must be assigned before Update or SelfDestruct runs, since both use it.
 */
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace Beck
{
    /// <summary>
    /// Charger controller.
    /// 
    /// Takes care of the charger model movement.
    /// </summary>
    public class ChargerController : EnemyController
    {
        private Charger charger;    // The Charger it controls

        public Charger Charger
        {
            get { return charger; }
            set { this.charger = value; }
        }

        public ChargerController() 
            : base(){
            this.Enemy = Charger;
        }

        public override void Remake()
        {

        }

        public override void SelfDestruct()
        {
            Charger.Body.Dispose();
        }

        public override void Update()
        {
            // Keeps Position in pixels in step with the physics body, so other code can read it
            // without converting units.
            Charger.Position = ConvertUnits.ToDisplayUnits(Charger.Body.Position);
        }

        public override void Draw(GameCanvas canvas)
        {
        }


    }
}
