using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Beck
{
    /// <summary>
    /// Camera class (Legacy code)
    /// 
    /// Contains matrix transform,within viewport, with desired scale density unit.
    /// mostly used to manipluate it's in game world. However, it is mostly used for boundaries.
    /// </summary>
    class Camera
    {
        public Matrix transform;                                // Matrix to apply on spritebatch
        public Viewport view;                                   // Main view port
        public Vector2 centre;                                  // Centre of camera (no tracking)
        public Vector2 target;                                  // Target of a position
        public Vector2 player_offset;                           // Target of player in focus
        public Vector2 boundry;                                 // Last boudaries of the world
        public Vector3 scale;                                   // Scale
        protected KeyboardState keyState;                       // Keyboard state
        private bool bound_on;                                  // Set bounds
        public float target_zoom;                               // Target of zoom

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="newView"> New view port</param>
        /// <param name="boundry_in">Boundry in term of world exents</param>
        public Camera(Viewport newView, Vector2 boundry_in)
        {
            view = newView;
            scale = new Vector3(1.0f, 1.0f, 0.0f);
            // Clamping is on from construction, and nothing in this class turns it off.
            bound_on = true;
            target_zoom = 1.0f;
            boundry = boundry_in;
        }

        /// <summary>
        /// Set position
        /// </summary>
        public void setPosition()
        {
            centre = target;
        }

        /// <summary>
        /// Set zoom
        /// </summary>
        public void setZoom()
        {
            // Zoom applies to X and Y only.
            scale = new Vector3(target_zoom, target_zoom, 0.0f);
        }

        /// <summary>
        /// Check boundry of camera
        /// </summary>
        public void checkBoundry()
        {
            // 640 and 370 match the screen offset in the transform, so at zoom z the view reaches
            // 640/z world units either side of centre. At zoom 2, centre.X is held between 320 and
            // boundry.X - 320.
            if(bound_on){
				if (centre.X < 640 / target_zoom)
				{
					centre.X = 640 / target_zoom;
				}

                // This check runs after the low clamp, so when the world is narrower than
                // 1280/target_zoom it decides the final value.
                if (centre.X > boundry.X - 640 /target_zoom)
				{
                    centre.X = boundry.X - 640 /target_zoom;
				}

                if (centre.Y < 370 / target_zoom)
				{
					centre.Y = 370 / target_zoom;
				}

                if (centre.Y > boundry.Y - 370 / target_zoom)
				{
                    centre.Y = boundry.Y - 370 / target_zoom;
				}
            }
        }

        /// <summary>
        /// Check key inputs for update
        /// </summary>
        public void checkInputs()
        {
            keyState = Keyboard.GetState();
        }

        /// <summary>
        /// Update all cam variables
        /// </summary>
        public void Update()
        {
            // Order matters: centre and scale are set before clamping, and clamping runs before
            // the transform is built.
            checkInputs();
            setPosition();
            setZoom();
            checkBoundry();
            // Moves centre to the origin, scales, then shifts by (640, 370), so the camera centre
            // lands at that screen pixel.
            transform = Matrix.CreateTranslation(new Vector3(-centre.X, -centre.Y, 0)) * Matrix.CreateScale(scale) * Matrix.CreateTranslation(new Vector3(640, 370, 0));
        }
    }
}
