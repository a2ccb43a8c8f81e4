using System.Linq;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using FarseerPhysics;
using FarseerPhysics.Factories;

namespace Beck
{
    /// <summary>
    /// Door object
    /// 
    /// 
    /// Door which takes player from level to level
    /// </summary>
    public class Door : ObjectModel
    {
        public float animFrameX;            // Animation frame number for door dust
        public float animationSpeed = 0.25f;    // Animation speed
        public int numAnimFrames = 4;          // Animation frames and anim speed

        public Door(Vector2 position, World world)
            : base(position,
             0) // Rotation is 0 because fixedRotation is true
        {
            // Collision code recognises the door by this string.
            Tag = "Door";   // Tag for colision engine

            this.Position = position;

            this.Body = new Body(world,
                ConvertUnits.ToSimUnits(position),
                0,
                this
                );

            // Static: the body never moves and is unaffected by gravity or contacts.
            this.Body.BodyType = BodyType.Static;

             // Creates a fixture for the door using
            Vertices doorShape = PolygonTools.CreateRectangle(
                ConvertUnits.ToSimUnits(5),
                ConvertUnits.ToSimUnits(10)
            );

            PolygonShape p = new PolygonShape(doorShape, 1f);

            // The fixture carries the Door for contact lookups.
            Fixture fixture = this.Body.CreateFixture(p, this);
            fixture.Friction = 0.01f;
            fixture.Restitution = 0.69f;

        }
    }
}
