/*
 * Laser projectile model: a kinematic, gravity-free bullet body with a small rectangle fixture,
 * plus a unit travel direction chosen from an orientation code.
 */
using Microsoft.Xna.Framework;

using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;

namespace Beck
{
    public class Laser : ObjectModel
    {
        private Vector2 laserDirection;

        public const float LASER_SPEED = 7;

        public Vector2 LaserDirection
        {
            get { return laserDirection; }
            set { laserDirection = value; }
        }

        public Laser(Vector2 position, int orientation, World world)
            : base(position, 0)
        {
            Tag = "Laser";

            Body = new Body(world, FarseerPhysics.ConvertUnits.ToSimUnits(Position), 0, this);
            // A kinematic body ignores forces and moves only by the velocity it is given.
            Body.BodyType = BodyType.Kinematic;
            Body.IgnoreGravity = true;
            Body.Mass = 1;
            Body.Inertia = 1;
            // IsBullet turns on Farseer's continuous collision checks, so a fast laser does not
            // pass through thin bodies between steps.
            Body.IsBullet = true;

            // CreateRectangle takes half-extents, so the fixture is 4 by 14 display units.
            Vertices polygon = PolygonTools.CreateRectangle(FarseerPhysics.ConvertUnits.ToSimUnits(2), FarseerPhysics.ConvertUnits.ToSimUnits(7));
            PolygonShape shape = new PolygonShape(polygon, 1);
            Fixture = Body.CreateFixture(shape, this);

            Fixture.Friction = 0.01f;
            Fixture.Restitution = 0;

            // Codes 0, 1 and 2 give (0, -1), (1, 0) and (0, 1); any other value gives (-1, 0).
            if (orientation == 0)
            {
                LaserDirection = new Vector2(0, -1);
            }
            else if (orientation == 1)
            {
                LaserDirection = new Vector2(1, 0);
            }
            else if (orientation == 2)
            {
                LaserDirection = new Vector2(0, 1);
            }
            else
            {
                LaserDirection = new Vector2(-1, 0);
            }
        }
    }
}
