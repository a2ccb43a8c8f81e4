using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Linq;

namespace Beck
{
    /// <summary>
    /// Input controller
    /// 
    /// This class keeps track of buttons and mouse events. Most importantly allowing
    /// for the pausing of the game and selecting levels and resetting them. Also hold the 
    /// mouse click and mouse position data.
    /// </summary>
    public class InputController
    {
        public bool paused = false;                     // Is game paused
        public bool inMenu = false;                     // Are we in main menu
        public bool isMuted = false;                    // Is audio muted
        public bool isReset = false;                    // Detect reset event
        public bool enter = false;                      // Detect enter event (for menu click)
        public bool isNext = false;                     // Detect ready for next level
        public bool advance = false;                    // Detect advance to next level
        /// <summary>
        /// Starts at negative coordinates, outside the window, until a real click replaces it.
        /// </summary>
        public Vector2 clickMousePos = new Vector2(-100,-100);      // Click x, y pos
        public Vector2 mousePos = new Vector2(-100,-100);           // Current x, y
        private int nextCooldown = 0;                   // Cooldown to prevent unwanted menu click
        private int pauseCooldown = 0;                  // Cooldown to prevent unwanted pausing
        public bool hitDown = false;                    // Detect hit down
        public bool hitUp = false;                      // Detect hit up

        /// <summary>
        /// Reads input from keyboard
        /// 
        /// Maps ketys to variables and flags 
        /// </summary>
        public void ReadInput()
        {
            // Polled once per frame; P, M, Escape, R and advance reflect keys held now, not new
            // presses.
            KeyboardState state = Keyboard.GetState();
            paused = state.IsKeyDown(Keys.P);
            isMuted = state.IsKeyDown(Keys.M);
            paused = paused || state.IsKeyDown(Keys.Escape);
            isReset = state.IsKeyDown(Keys.R);
            // The counter is shared with S, W and the left button and is not reset on release, so
            // held frames of any of these add up toward the threshold.
            if (state.IsKeyDown(Keys.Enter))
            {
                pauseCooldown++;
                if (pauseCooldown == 5)
                {
                    // enter, hitDown, hitUp and clickMousePos are only set in this method and
                    // never cleared here; the reader must reset them after acting.
                    enter = true;
                    pauseCooldown = 0;
                }
            }
            // True on every frame any of these keys is held, not only the first.
            advance = state.IsKeyDown(Keys.Enter) || state.IsKeyDown(Keys.W) || state.IsKeyDown(Keys.S) || state.IsKeyDown(Keys.A) || state.IsKeyDown(Keys.D) || state.IsKeyDown(Keys.Space);

            // S is checked first, so with S and W both held only hitDown can fire.
            if (state.IsKeyDown(Keys.S))
            {
                pauseCooldown++;
                if (pauseCooldown == 5)
                {
                    hitDown = true;
                    pauseCooldown = 0;
                }
            }else if (state.IsKeyDown(Keys.W))
            {
                pauseCooldown++;
                if (pauseCooldown == 5)
                {
                    hitUp = true;
                    pauseCooldown = 0;
                }
            }

            MouseState mouseState = Mouse.GetState();
            mousePos = new Vector2(mouseState.X,mouseState.Y);
            if (mouseState.LeftButton == ButtonState.Pressed)
            {
                pauseCooldown++;
                // The click uses a lower threshold (4, with >=) than the keys (exactly 5).
                if (pauseCooldown >=4)
                {
                    clickMousePos = new Vector2(mouseState.X, mouseState.Y);
                    pauseCooldown = 0;
                }
            }
        }
        
    }
}
