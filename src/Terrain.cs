/*
 * Builds a floor-tagged terrain model in one of two ways. One constructor only records its size;
 * the other also creates a static Farseer body with a single edge fixture on one side of the box,
 * chosen by dir. Sizes are given in display units and converted to simulation units, while the raw
 * sizes stay in dim_w and dim_h for drawing.
 */
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics;
using Microsoft.Xna.Framework;

namespace Beck
{
	public class Terrain : ObjectModel 
	{
		// SHAPE FIELDS

		// The Box2D Vertices of this shape
        protected Vertices theVertices;
        public int dim_w;
        public int dim_h;
		/// <summary>
		/// Creates no body or fixture, so Body stays null for terrain built this way.
		/// </summary>
		public Terrain(Vector2 position, float rotation, World world, int width, int height)
            : base(position, rotation)
		{
			Tag = "Floor";
            
			Position = position;
			Dimension = ConvertUnits.ToSimUnits(new Vector2(width, height));
            dim_w = width;
            dim_h = height;
		}

        public Terrain(Vector2 position, float rotation, World world, int width, int height, int dir)
            : base(position, rotation)
        {
            Tag = "Floor";

            Position = position;
            
            Body = new Body(world, ConvertUnits.ToSimUnits(position), rotation, this);
            Body.BodyType = BodyType.Static;
            Body.Mass = 1000;
            Body.Inertia = 1;
            Body.Friction = 0.01f;
            Dimension = ConvertUnits.ToSimUnits(new Vector2(width, height));
            dim_w = width;
            dim_h = height;
            // the edge, with ghost vertices on the horizontal sides
            float ghost = ConvertUnits.ToSimUnits(20f);
            EdgeShape e0;
            Fixture fixture;
            bool hasGhosts;
            // dir 0 and dir 2 give the edges at y = -height and y = +height, dir 1 the edge at x =
            // -width, and any other value the edge at x = +width. width and height act as
            // half-extents, so for width 32 a horizontal edge runs from -32 to 32.
            if (dir == 0)
            {
                e0 = new EdgeShape(ConvertUnits.ToSimUnits(-width, -height), ConvertUnits.ToSimUnits(width, -height));
                hasGhosts = true;
            }
            else if (dir == 1)
            {
                e0 = new EdgeShape(ConvertUnits.ToSimUnits(-width, -height), ConvertUnits.ToSimUnits(-width, height));
                hasGhosts = false;
            }
            else if (dir == 2)
            {
                e0 = new EdgeShape(ConvertUnits.ToSimUnits(-width, height), ConvertUnits.ToSimUnits(width, height));
                hasGhosts = true;
            }
            else
            {
                e0 = new EdgeShape(ConvertUnits.ToSimUnits(width, -height), ConvertUnits.ToSimUnits(width, height));
                hasGhosts = false;
            }
            // Ghost vertices let an edge collide smoothly with neighbouring edges. They are
            // enabled only for horizontal edges and sit 20 display units diagonally beyond each
            // end.
            e0.HasVertex0 = hasGhosts;
            e0.HasVertex3 = hasGhosts;
            e0.Vertex0 = new Vector2(e0.Vertex1.X - ghost, e0.Vertex1.Y - ghost);
            e0.Vertex3 = new Vector2(e0.Vertex2.X + ghost, e0.Vertex1.Y + ghost);
            fixture = Body.CreateFixture(e0, this);
            fixture.Friction = 0.1f;
            fixture.Restitution = 0;
        }

	}
}
