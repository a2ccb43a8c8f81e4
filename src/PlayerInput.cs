using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;

namespace Beck
{
    /// <summary>
    /// Player input class (THIS IS ESSENTIAL)
    /// 
    /// This class deals with all keyboard events mapped to the player.
    /// It also keeps track of the mouse position to determine the direction
    /// to thow chuck.
    /// </summary>
    public class PlayerInput
    {							

        // Directional enumeration
        public int direction;            // Variable to determine direction
        private bool isJumping;                         // is he jumping
        private bool thrown;                            // is he throwing chuck
        private Vector2 mousePos;                       // his mouse position
        private bool teleport;	                        // Is he in the middle of teleporting.
        private bool superCharge;                       // Is in in the middle of super charging
        private KeyboardState oldState;                 // Old keyboard state for detecting new key presses and releases
        public bool jumpRelease;                        // When jump button is released

        public int Movement 
        {
            get { return direction; }
            set { this.direction = value; }
        }

        public bool Jumping
        {
            get { return isJumping; }
        }

        public bool Throwing
        {
            get { return thrown; }
        }

        public Vector2 mousePosition
        {
            get { return mousePos; }
        }

        public bool Teleport
        {
            get { return teleport; }
            set { this.teleport = value; }
        }

        public bool SuperCharge
        {
            get { return superCharge; }
            set { this.superCharge = value; }
        }

        /// <summary>
        /// Playe rInput Constructor
        /// 
        /// Init default state, not jumping, not throwing, and stopped
        /// </summary>
        public PlayerInput()
        {
            direction = 0;
            thrown = false;
            isJumping = false;
        }

        /// <summary>
        /// Reads input from keyboard and updates mousepos
        /// </summary>
        public void ReadInput()
        {
            // Call once per frame: the edge checks compare against the state saved at the end of
            // the previous call.
            KeyboardState state = Keyboard.GetState();

            // Left keys are checked first, so holding left and right together gives -1.
            if (state.IsKeyDown(Keys.A) || state.IsKeyDown(Keys.Left))
            {
                direction = -1;
            }
            else if (state.IsKeyDown(Keys.D) || state.IsKeyDown(Keys.Right))
            {
                direction = 1;
            }
            else direction = 0;

            // Handle jump release
            isJumping = (state.IsKeyDown(Keys.W) && oldState.IsKeyUp(Keys.W)) || (state.IsKeyDown(Keys.Up) && oldState.IsKeyUp(Keys.Up));
            // Jump is true only on the frame W or Up goes down, and this release flag only on the
            // frame it comes up. Before the first call oldState has no keys down, so a key already
            // held then counts as a press.
            jumpRelease = (oldState.IsKeyDown(Keys.W) && state.IsKeyUp(Keys.W)) || (oldState.IsKeyDown(Keys.Up) && state.IsKeyUp(Keys.Up));

            MouseState thisMouseState = Mouse.GetState();
            // These are window pixel coordinates; no camera transform is applied here.
            mousePos = new Vector2(thisMouseState.X, thisMouseState.Y);
            // True on every frame the left button is held, not only when it goes down.
            if (thisMouseState.LeftButton == ButtonState.Pressed)
            {
                thrown = true;
            }
            else
            {
                thrown = false;
            }

			// Check for teleport
			if (thisMouseState.RightButton == ButtonState.Pressed)
			{
				teleport = true;
            }else teleport = false;
            // Saved last so the next call compares against this frame.
            oldState = state;
        }
    }
}
