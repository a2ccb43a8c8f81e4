/*
 * Controls a Launcher that only sits in the level as terrain. Update converts the body's simulated
 * position into display units, Draw renders nothing, and SelfDestruct disposes the body. Launcher
 * must be assigned before Update or SelfDestruct runs, because both use it.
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
    /// Launcher controller.
    /// 
    /// Takes care of the launcher model movement.
    /// </summary>
    public class LauncherController : EnemyController
    {
        private Launcher launcher;      // The launcher it controls

        public Launcher Launcher
        {
            get { return launcher; }
            set { this.launcher = value; }
        }

        public LauncherController() 
            : base(){
            this.Enemy = Launcher;
        }

        public override void Remake()
        {

        }

        public override void SelfDestruct()
        {
            Launcher.Body.Dispose();
        }

        public override void Update()
        {
            // Copies the body's position into Position in pixels each frame, so other code reads
            // it in display units.
            Launcher.Position = ConvertUnits.ToDisplayUnits(Launcher.Body.Position);
        }

        public override void Draw(GameCanvas canvas)
        {
        }


    }
}
