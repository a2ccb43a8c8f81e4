// Stand-in for the FarseerPhysics library, written for this game from its callers in src/.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    /// <summary>
    /// The corners of a polygon, in the body's local sim units.
    /// </summary>
    public class Vertices : List<Vector2>
    {
    }

    public static class PolygonTools
    {
        /// <summary>
        /// An axis-aligned box centred on the body, 2 * halfWidth by 2 * halfHeight.
        /// </summary>
        public static Vertices CreateRectangle(float halfWidth, float halfHeight)
        {
            Vertices vertices = new Vertices();
            vertices.Add(new Vector2(-halfWidth, -halfHeight));
            vertices.Add(new Vector2(halfWidth, -halfHeight));
            vertices.Add(new Vector2(halfWidth, halfHeight));
            vertices.Add(new Vector2(-halfWidth, halfHeight));
            return vertices;
        }
    }
}
