using Microsoft.Xna.Framework;

namespace Beck
{
    /// <summary>
    /// Walks a Rhino back and forth within its bounds, turns it at ledges and walls, and runs it
    /// at the player while the player stands in front of it.
    /// </summary>
    public class RhinoController : EnemyController
    {
        private const float WALK_SPEED = 1f;
        private const float CHARGE_SPEED = 3f;
        // How far ahead the rhino sees the player, in pixels.
        private const float SIGHT = 640f;

        private Rhino rhino;
        public PlayerController pc;
        // Set by LevelController when a super-charged ball strikes the shield.
        public bool shattered;

        public Rhino Rhino
        {
            get { return rhino; }
            set { rhino = value; }
        }

        public RhinoController(Rhino rhino, PlayerController pc_in)
        {
            this.Rhino = rhino;
            this.Enemy = this.Rhino;
            pc = pc_in;
            shattered = false;
        }

        public override void Remake()
        {

        }

        public override void SelfDestruct()
        {
            Rhino.Body.Dispose();
        }

        public override void Update()
        {
            Rhino.Position = FarseerPhysics.ConvertUnits.ToDisplayUnits(Rhino.Body.Position);

            // The rays follow the body; LevelController.Raycast casts them after this update.
            // The foot rays start just ahead of each bottom corner and reach a few pixels down.
            Rhino.leftRayStart = new Vector2(Rhino.X - Rhino.Width - 2, Rhino.Y + Rhino.Height);
            Rhino.leftRayEnd = Rhino.leftRayStart + new Vector2(0f, 4f);
            Rhino.rightRayStart = new Vector2(Rhino.X + Rhino.Width + 2, Rhino.Y + Rhino.Height);
            Rhino.rightRayEnd = Rhino.rightRayStart + new Vector2(0f, 4f);

            // The wall rays reach a few pixels out of each side.
            Rhino.leftWallRayStart = new Vector2(Rhino.X - Rhino.Width, Rhino.Y);
            Rhino.leftWallRayEnd = Rhino.leftWallRayStart + new Vector2(-4f, 0f);
            Rhino.rightWallRayStart = new Vector2(Rhino.X + Rhino.Width, Rhino.Y);
            Rhino.rightWallRayEnd = Rhino.rightWallRayStart + new Vector2(4f, 0f);

            // The charge ray looks from the centre the way the rhino faces.
            Rhino.chargeRayStart = Rhino.Position;
            if (Rhino.direction == 0)
                Rhino.chargeRayEnd = Rhino.Position + new Vector2(SIGHT, 0f);
            else
                Rhino.chargeRayEnd = Rhino.Position - new Vector2(SIGHT, 0f);

            float speed = 0;
            // Only a rhino standing on something walks; the flags are from the last Raycast.
            if (Rhino.leftGrounded || Rhino.rightGrounded)
            {
                // Turns round where the floor ends or a wall stands ahead.
                if (Rhino.direction == 0 && (!Rhino.rightGrounded || Rhino.rightObstructed))
                {
                    Rhino.direction = 1;
                }
                else if (Rhino.direction != 0 && (!Rhino.leftGrounded || Rhino.leftObstructed))
                {
                    Rhino.direction = 0;
                }
                else if (Rhino.canCharge)
                {
                    speed = CHARGE_SPEED;
                }
                else
                {
                    speed = updateDirection();
                }
            }

            if (Rhino.direction == 0)
                Rhino.Velocity = new Vector2(speed, Rhino.Body.LinearVelocity.Y);
            else
                Rhino.Velocity = new Vector2(-speed, Rhino.Body.LinearVelocity.Y);

            determineStates();

            if (Rhino.PrevState != Rhino.State)
            {
                Rhino.AnimFrameX = 0;
                Rhino.PrevState = Rhino.State;
            }

            Rhino.AnimFrameX += Rhino.AnimationSpeed;

            if (Rhino.AnimFrameX >= Rhino.NumAnimFrames)
            {
                Rhino.AnimFrameX -= Rhino.NumAnimFrames;
            }

            determineFrameY();
        }

        /// <summary>
        /// Takes one patrol step the way the rhino faces and gives its speed, or turns it round at
        /// the end of its bounds. Bounds (0, 0) never patrol.
        /// </summary>
        public float updateDirection()
        {
            if (Rhino.rhinoBounds.X == 0 && Rhino.rhinoBounds.Y == 0)
                return 0;

            if (Rhino.direction == 0)
            {
                if (Rhino.rhinoBounds.Y > 0)
                {
                    Rhino.rhinoBounds.Y -= 1;
                    Rhino.rhinoBounds.X += 1;
                    return WALK_SPEED;
                }
                Rhino.direction = 1;
            }
            else
            {
                if (Rhino.rhinoBounds.X > 0)
                {
                    Rhino.rhinoBounds.X -= 1;
                    Rhino.rhinoBounds.Y += 1;
                    return WALK_SPEED;
                }
                Rhino.direction = 0;
            }
            return 0;
        }

        public void determineStates()
        {
            if (Rhino.canCharge)
            {
                Rhino.State = 1;
            }
            else
            {
                Rhino.State = 0;
            }
        }

        /// <summary>
        /// Rows 0 and 1 walk, 2 and 3 charge, 4 and 5 walk without the shield, facing right then
        /// left. Rows 6 and 7 are the death that OneShotController draws.
        /// </summary>
        public void determineFrameY()
        {
            int facing = Rhino.direction == 0 ? 0 : 1;
            if (shattered)
            {
                Rhino.AnimFrameY = 4 + facing;
            }
            else if (Rhino.State == 1)
            {
                Rhino.AnimFrameY = 2 + facing;
            }
            else
            {
                Rhino.AnimFrameY = facing;
            }
        }

        public override void Draw(GameCanvas canvas)
        {
            canvas.DrawRhino(Rhino.Position, Color.White, (int)Rhino.AnimFrameX, Rhino.NumAnimFrames, (int)Rhino.AnimFrameY);
        }
    }
}
