/*
 * Model for the on-screen cursor: an object tagged "Cursor" at a position.
 */
using Microsoft.Xna.Framework;

namespace Beck
{
    public class Cursor : ObjectModel
    {
        public Cursor(Vector2 position)
            : base(position, 0)
        {
            Position = position;
            Tag = "Cursor";
        }
    }
}
