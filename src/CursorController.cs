/*
 * Makes a Cursor follow the mouse: Update copies the mouse position from the shared PlayerInput
 * onto it, and Draw paints white crosshairs there.
 */
using Microsoft.Xna.Framework;

namespace Beck
{
    public class CursorController : ObjectController
    {
        private Cursor cursor;

        private PlayerInput playerInput;

        public Cursor Cursor
        {
            get { return cursor; }
            set { cursor = value; }
        }

        /// <summary>
        /// Only the input is stored here, so the Cursor property must be assigned before Update,
        /// Draw or SelfDestruct use it.
        /// </summary>
        public CursorController(PlayerInput pi)
        {
            playerInput = pi;
        }

        public override void Remake()
        {
        }

        public override void SelfDestruct()
        {
            Cursor.Body.Dispose();
        }

        public override void Update()
        {
            Cursor.Position = playerInput.mousePosition;
        }
        public override void Draw(GameCanvas canvas)
        {
            canvas.DrawCrosshairs(Cursor.Position, Color.White);
        }
    }
}
