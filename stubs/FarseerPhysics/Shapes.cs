// Stand-in for the FarseerPhysics library, written for this game from its callers in src/.
// Shapes are taken as axis-aligned: the game makes only boxes and horizontal or vertical edges.
using Microsoft.Xna.Framework;
using FarseerPhysics.Common;

namespace FarseerPhysics.Collision.Shapes
{
    public abstract class Shape
    {
        /// <summary>
        /// Mass per square sim unit; 0 adds no mass.
        /// </summary>
        public float Density;

        // The local bounds of the shape around the body's position.
        internal Vector2 LocalMin;
        internal Vector2 LocalMax;

        internal float Area
        {
            get { return (LocalMax.X - LocalMin.X) * (LocalMax.Y - LocalMin.Y); }
        }

        /// <summary>
        /// An edge has no inside: a ray that starts on it still hits it.
        /// </summary>
        internal abstract bool IsEdge { get; }
    }

    public class PolygonShape : Shape
    {
        public PolygonShape(Vertices vertices, float density)
        {
            Density = density;
            LocalMin = vertices[0];
            LocalMax = vertices[0];
            foreach (Vector2 v in vertices)
            {
                LocalMin = Vector2.Min(LocalMin, v);
                LocalMax = Vector2.Max(LocalMax, v);
            }
        }

        internal override bool IsEdge
        {
            get { return false; }
        }
    }

    /// <summary>
    /// A segment from Vertex1 to Vertex2. Vertex0 and Vertex3 are the ghost vertices, kept for the
    /// callers; the stand-in does not need them.
    /// </summary>
    public class EdgeShape : Shape
    {
        public Vector2 Vertex0;
        public Vector2 Vertex1;
        public Vector2 Vertex2;
        public Vector2 Vertex3;
        public bool HasVertex0;
        public bool HasVertex3;

        public EdgeShape(Vector2 start, Vector2 end)
        {
            Vertex1 = start;
            Vertex2 = end;
            LocalMin = Vector2.Min(start, end);
            LocalMax = Vector2.Max(start, end);
        }

        internal override bool IsEdge
        {
            get { return true; }
        }
    }
}
