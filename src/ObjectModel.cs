using System.Diagnostics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Common;
using FarseerPhysics;
using FarseerPhysics.Collision;

using Microsoft.Xna.Framework;

namespace Beck
{
	public abstract class ObjectModel
	{
		// BODY FIELDS

		// The Box2d body and fixture of this object
		private Body body;
		private BodyType bodyType;
		private Fixture fixture;

		// Whether this object needs its transform updated
		private bool isDirty;
		
		// The position, rotation, and velocity of this object
		private Vector2 position;
        private Vector2 velocity;
        private float rotation;

        // Object Density
        private float density;

		// Physical properties of this object
		private float friction;
		private float restitution;

		// The original size of the texture image
		private Vector2 textureSize;

		// The size of this object IRL
		private Vector2 dimension;

		// The drawing scale to convert texture to physics size
		private Vector2 scale;

		// ATTRIBUTE FIELDS

		// The identifier (tag) of this object
		private string tag;

		#region Physics Accessors

		/**
		 * Returns the body of this Model, or null if it has yet to be activated.
		 *
		 * @return Body
		 */
		public Body Body
		{
			get { return body; }
            set { body = value;  }
		}

		/**
		 * Returns the type of the body of this model.
		 *
		 * A static body has infinite mass and does not move.  A kinematic body can
		 * move, but only under the control of the code.  A dynamic body responds
		 * to the forces of the game world.
		 *
		 * @return BodyType
		 */
		public BodyType BodyType {
			get {
                    return (body != null ? body.BodyType : bodyType);
			}
			set {
                bodyType = value;
                if (body != null) {
					body.BodyType = value;
                }
			}
		}

		/**
		 * Returns the fixture of this Model, or null if it has yet to be activated.
		 *
		 * @return Fixture
		 */
		public Fixture Fixture {
			get { return fixture; }
            set { fixture = value;  }
		}

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value;  }
        }

		/**
		 * Returns the position of this Model in world coordinates.
		 *
		 * @return Vector2
		 */
		public Vector2 Position
		{
			get { return position; } 
            set {
                position = value;  
            }
		}

		/**
		 * Returns the x-coordinate of this Model.
		 *
		 * @return float
		 */
		public float X
		{
			get { return position.X; } 
			set { 
                Position = new Vector2(value, position.Y); 
            }
		}

		/**
		 * Returns the y-coordinate of this Model.
		 *
		 * @return float
		 */
		public float Y
		{
			get { return position.Y; } 
			set { 
                Position = new Vector2(position.X, value); 
            }
		}

		/**
		 * Returns the linear velocity of this Model in world coordinates.
		 *
		 * @return Vector2
		 */
		public Vector2 Velocity
		{
			get { return (body != null ? body.LinearVelocity : velocity); } 
			set {
                velocity = value; 
                if (body != null) {
                    body.LinearVelocity = value;
                }
            }
		}

		/**
		 * Returns the x-component of the linear velocity of this Model
		 *
		 * @return float
		 */
		public float VX
		{
			get { return Velocity.X; } 
			set { 
                Velocity = new Vector2(value, velocity.Y); 
            }
		}

		/**
		 * Returns the y-component of the linear velocity of this Model
		 *
		 * @return float
		 */
		public float VY
		{
			get { return Velocity.Y; } 
			set { 
                Velocity = new Vector2(velocity.X, value); 
            }
		}

		/**
		 * Returns the angle of rotation for this Model.
		 *
		 * @return float
		 */
		public float Rotation
		{
			get { return (body != null ? body.Rotation : rotation); } 
			set { 
                rotation = value;
                if (body != null) 
                    body.Rotation = value;
            }
		}

		/**
		 * Returns the density of this Model.
		 *
		 * This value controls the amount of mass that a shape has.
		 *
		 * @return float
		 */
		public float Density {
			get { return density; }
			set {
#if DEBUG
                Debug.Assert(value >= 0.0f, "Density must be >= 0");
#endif
				isDirty = true;
				density = value;
				// The body type should match the density 
				if (density == 0) {
					BodyType = BodyType.Static;
				}
			}
		}

		/**
		 * Returns the friction of this Model.
		 *
		 * Values should be between 0 and 1.
		 *
		 * @return float
		 */
		public float Friction {
			get { return friction; }
			set {
				isDirty = true;
				friction = value;
				if (fixture != null) {
					fixture.Friction = value;
				}
			}
		}

		/**
		 * Returns the restitution (bounce) of this Model.
		 *
		 * Values should be between 0 and 1.
		 *
		 * @return float
		 */
		public float Restitution {
			get { return restitution; }
			set {
				isDirty = true;
				restitution = value;
				if (fixture != null) {
					fixture.Restitution = value;
				}
			}
		}

		#endregion

        #region ATTRIBUTE ACCESSORS
		/**
		 * Returns the texture size of this model.
		 *
		 * This property returns an uninitialized value until it is set.
		 *
		 * @return Vector2
		 */
		public Vector2 TextureSize
		{
			get { return textureSize; }
            set { textureSize = value; }
		}

		/**
		 * Returns the width and height of this Model.
		 *
		 * @return Vector2
		 */
		public Vector2 Dimension {
			get { return dimension; }
			set {
                    Debug.Assert(value.X > 0 && value.Y > 0, "Dimension attributes must be > 0");
                    isDirty = true;
					dimension = value;
					scale.X = dimension.X/textureSize.X;
					scale.Y = dimension.Y/textureSize.Y;
			}
		}

        /**
		 * Returns the width of this Model.
		 *
		 * @return float
		 */
        public float Width {
			get { return dimension.X; }
			set {
                    Debug.Assert(value> 0, "Width must be > 0");
                    isDirty = true;
					dimension.X = value;
					scale.X = dimension.X/textureSize.X;
			}
		}

		/**
		 * Returns the height of this Model.
		 *
		 * @return float
		 */
		public float Height {
			get { return dimension.Y; }
			set {
                    Debug.Assert(value > 0, "Height must be > 0");
                    isDirty = true;
					dimension.Y = value;
					scale.Y = dimension.Y/textureSize.Y;
			}
		}

		/**
		 * Returns the identifier for this Model.
		 *
		 * @return string
		 */
		public string Tag
		{
			get { return tag; } 
			set { tag = value; }
		}
		#endregion
        /// <summary>
        /// Creates a new object.
        ///  
		/// This constructor initializes the position and rotation of the model.
		/// All other parts are uninitialized until they are set.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
		public ObjectModel(Vector2 position, float rotation) {
            this.Rotation = rotation;
            this.Position = position;
        }

    }
}
