using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;

namespace Beck
{
	/// <summary>
	/// A TerrainController owns a piece of terrain and draws it.  It is drawn
	/// twice per frame, alternating between the back and the front layer.
	/// </summary>
	public class TerrainController : ObjectController
	{
		private Terrain terrain;
        /// <summary>
        /// False draws the back layer and true draws the front. Draw flips it on every call.
        /// </summary>
        public bool sec=false;
        public Terrain Terrain
        {
            get { return terrain; }
            set { terrain = value; }
        }

		/**
		 * Instantiates a new terrain controller.
		 *
		 * This constructor does not initialize any of the controller values. They
		 * must be initialized separately.
		 */
		public TerrainController()
		{
		}

		public override void Remake()
		{
		}

		public override void SelfDestruct() {
            this.Terrain.Body.Dispose();  
		}

		public override void Update()
		{
		}

		/// <summary>
		/// Draws the terrain 
		/// </summary>
		/// <param name="canvas">The drawing context</param>
		public override void Draw(GameCanvas canvas)
		{
            canvas.DrawTerrain(this.Terrain.Position, this.Terrain.dim_w, this.Terrain.dim_h, Color.White, sec);
            // getLevelControllers adds each terrain twice per frame, so the first call draws the
            // back layer and the second draws the front. An odd number of calls in a frame would
            // swap the two layers from then on.
            sec=!sec;
		}
    
    }
}
