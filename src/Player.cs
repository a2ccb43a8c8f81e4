using System;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics;
using Microsoft.Xna.Framework;

namespace Beck
{
    /// <summary>
    /// Player Object Model
    /// 
    /// An object which represents the body of the player. It extends 
    /// ObjectModel which has a Body and physical properties.
    /// 
    /// This class also keeps track of the state of the player to decide
    /// how to draw and update the movement and also when to allow other 
    /// score based events.
    /// </summary>
    public class Player : ObjectModel
    {

        public const float MAX_SPEED = 4.5f;                // Max speed of player
        private bool isJumping;                             // Is he jumping
        private bool isGrounded;                            // Is he grounded
        public float jumpVelocity;                          // His jump Velocity
        public int time_in;                                 // Used for wall jumps
        private int state;                                  // Current state of player (used for animation)
        private int leftRight;                              // Where the player is facing
        private int prevState;                              // Previous state of the player
        private bool isThrowing;                            // Is hes starting to throw chuck
        private float animationSpeed = 0.25f;               // Animation speed
        private int numAnimFrames = 4;                      // Animation frames
        private float animFrameX;                           // Animation frame number
        private float animFrameY;                           // Animation frame in Y (footsteps)
        public bool canWallJumpLeft;                        // Wall jump left flag
        public bool canWallJumpRight;                       // Wall jump right flag
        public int jumpTimer;                               // Timer for when he is jumping
        private int partialCharge;                          // Chunk of charge used for giving a charge to chuck
        private int charge;                                 // Amount of full charges built up
        private int superChargeCooldown;                    // Cooldown when given a superCharge
        public bool isInvincible;                           // Flag for invincibility
        public bool isDead;                                 // Flag if he's dead
        public bool disabled;                               // Flag for not able to move
        public float walljumpVelocity;                      // Velocity for wall jump
        public int stopCheck;                               // Check when player is not being moved anymore
        public Vector2 leftRayStart, leftRayEnd;            // Vectors for game controller raycast,
        public Vector2 rightRayStart, rightRayEnd;          // mainly used for jumping off walls.
        public Vector2 leftWallRayStart, leftWallRayEnd;
        public Vector2 rightWallRayStart, rightWallRayEnd;
        public bool leftFootGrounded;                       // left foot grounded flag
        public bool rightFootGrounded;                      // right foot grounded flag
        public bool leftTouchingWall;                       // left wall touch flag
        public bool rightTouchingWall;                      // right wall touch flag

        /*
         * Getters and setters for properties of player
         */

        public bool IsJumping
        {
            get { return isJumping; }
            set { isJumping = value; }
        }

        public bool IsGrounded
        {
            get { return isGrounded; }
            set { isGrounded = value; }
        }

        public bool IsThrowing
        {
            get { return isThrowing; }
            set { isThrowing = value; }
        }

        public float JumpVelocity
        {
            get { return jumpVelocity; }
            set { jumpVelocity = value; }
        }

        public int Charge
        {
            get { return charge; }
            set { charge = value; }
        }

        public int PartialCharge
        {
            get { return partialCharge; }
            set { partialCharge = value; }
        }

        public int SuperChargeCooldown
        {
            get { return superChargeCooldown; }
            set { superChargeCooldown = value; }
        }

        public float AnimationSpeed
        {
            get { return animationSpeed; }
            set { animationSpeed = value; }
        }

        public int NumAnimFrames
        {
            get { return numAnimFrames; }
            set { numAnimFrames = value; }
        }

        public float AnimFrameX
        {
            get { return animFrameX; }
            set { animFrameX = value; }
        }

        public float AnimFrameY
        {
            get { return animFrameY; }
            set { animFrameY = value; }
        }

        public int State
        {
            get { return state; }
            set { state = value; }
        }

        public int LeftRight
        {
            get { return leftRight; }
            set { leftRight = value; }
        }

        public int PrevState
        {
            get { return prevState; }
            set { prevState = value; }
        }

        

        /// <summary>
        /// The position arrives in display pixels and is converted to sim units for the Farseer
        /// body.
        /// </summary>
        public Player(Vector2 position, World world)
            : base(position,
             0) // Rotation is 0 because fixedRotation is true
        {
            // Collision code recognises the player by this string, so it must match what those
            // handlers compare against.
            Tag = "Player";     // Tag to be seen in collision engine

            this.Body = new Body(world,
                ConvertUnits.ToSimUnits(position),
                0,
                this
                );

			this.Body.BodyType = BodyType.Dynamic;
			this.Body.Mass = 12;
            // Keeps the box upright under contacts, which is why the base rotation can stay 0.
            this.Body.FixedRotation = true;
            // Negative because gravity in this world points along +Y, so upward motion has
            // negative Y.
            this.jumpVelocity = -4.5f;
            this.time_in = 0;

            // The player starts flagged as airborne rather than grounded.
            this.isJumping = true;
            this.jumpTimer = 0;
            this.charge = 0;
            this.partialCharge = 0;
            this.superChargeCooldown = 0;
            this.isDead = false;
            this.stopCheck = 0;
            
            // Creates a fixture for the player using
            Vertices polyShape = PolygonTools.CreateRectangle(
                ConvertUnits.ToSimUnits(16),
                ConvertUnits.ToSimUnits(36)
            );

            // The box size comes from pixel values converted to sim units; density 1 sets its
            // share of the body's mass.
            PolygonShape p = new PolygonShape(polyShape, 1f);

            // Holds the same pixel sizes that were passed to the shape; keep the two in step when
            // resizing.
            this.Dimension = new Vector2(16, 36);

            // User data is the Player itself, so contact callbacks can reach the model from the
            // fixture.
            this.Fixture = this.Body.CreateFixture(p, this);
            // Zero friction keeps the box from gripping walls or floors it presses against; zero
            // restitution means no bounce on landing.
            this.Fixture.Friction = 0;
            this.Fixture.Restitution = 0;
        }
    }
}
