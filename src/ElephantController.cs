/*
 * Runs an elephant enemy as a state machine: in state 0 it idles, and in state 1, while the player
 * stays within its radius, it aims at the player and fires on an 80-update recharge. Each Update
 * syncs the display position from the body, zeroes velocity, counts down recharge and switches
 * state through check_range. It then restarts or advances the head and trunk frame counters and
 * picks sprite rows. fire_now is true only on the update a shot is due.
 */
using Microsoft.Xna.Framework;
using System;

namespace Beck
{
    public class ElephantController : EnemyController
    {
        private Elephant ele;

        public PlayerController pc;
        public Vector2 trunkDirection;
        public Vector2 rocketDirection;

        public Elephant Elephant
        {
            get { return ele; }
            set { ele = value; }
        }

        public ElephantController(Elephant eleph, PlayerController pc_in)
        {
            ele = eleph;
            this.Enemy = ele;
            pc = pc_in;
        }

        public override void Remake()
        {

        }

        public override void SelfDestruct()
        {
            ele.Body.Dispose();
        }

        public override void Update()
        {

            ele.Position = FarseerPhysics.ConvertUnits.ToDisplayUnits(ele.Body.Position);

            ele.VX = 0;
            ele.VY = 0;

            // recharge keeps falling while idle, so a player who enters range after a long wait is
            // fired on in that same update.
            ele.recharge--;
            ele.fire_now = false;

            if (ele.State == 0) // idle
            {
                if (check_range())
                {
                    ele.State = 1;
                }
      
            }

            if (ele.State == 1) // firing through frame
            {
                if (!check_range())
                {
                    ele.State = 0;
                }
                // Atan2(X, -Y) gives 0 when rocketDirection is (0, -1) and pi/2 when it is (1, 0).
                ele.rotation = (float)Math.Atan2(rocketDirection.X, -rocketDirection.Y);

                // The State test skips the shot if check_range just sent the elephant back to
                // idle. isFiring 3 is the trunk frame at which determineFrameY ends the fire
                // animation.
                if (ele.recharge <= 0 && ele.State == 1) {
                    ele.recharge = 80;
                    ele.isFiring = 3;
                    ele.fire_now = true;
                }

            }

            // Only the head counter restarts on a state change; determineFrameY handles the trunk
            // counter.
            if (ele.PrevState != ele.State)
            {
                ele.AnimFrameX = 0;
                ele.PrevState = ele.State;
                resetNumFrames();
            }

            ele.AnimFrameX += ele.AnimationSpeed;
            ele.AnimFrameTrunkX += ele.AnimationSpeed;

            if (ele.AnimFrameX >= ele.NumAnimFrames)
            {
                ele.AnimFrameX -= ele.NumAnimFrames;
            }

            if (ele.AnimFrameTrunkX >= ele.NumAnimFramesTrunk)
            {
                ele.AnimFrameTrunkX -= ele.NumAnimFramesTrunk;
            }

            determineFrameY();
        }

        /// <summary>
        /// Besides the range test, this refreshes trunkDirection (elephant minus player) and its
        /// unit vector, which Update uses for aiming.
        /// </summary>
        public bool check_range()
        {
            trunkDirection = ele.Position - pc.Player.Position;
            rocketDirection = Vector2.Normalize(trunkDirection);
            float radius = trunkDirection.Length();
            if (radius < ele.radius)
            {
                return true;
            }
            return false;
        }

        public void determineFrameY()
        {

            // With isFiring 0, this holds the trunk counter at 0 every update. After a shot, the
            // 4-frame row plays frames 0 to 2 and ends when the counter's whole part reaches 3.
            if (ele.isFiring <= (int)ele.AnimFrameTrunkX)
            {
                ele.isFiring = 0;
                ele.AnimFrameTrunkX = 0;
            }


            if (ele.State == 0) // idle
            {
                ele.AnimFrameY = 0;
                ele.AnimFrameTrunkY = 0;
            }

            if (ele.State == 1) // firing through frame
            {
                ele.AnimFrameY = 0;
                if (ele.isFiring > 0)
                {
                    ele.AnimFrameTrunkY = 1;
                    ele.NumAnimFramesTrunk = 4;
                }
                else {
                    ele.AnimFrameTrunkY = 0;
                    ele.NumAnimFramesTrunk = 1;
                }

            }

            if (ele.State == 2) //disconnecting
            {
                ele.AnimFrameY = 1;
                ele.AnimFrameTrunkY = 2;
            }
        }

        /// <summary>
        /// State 1 leaves the trunk count alone because determineFrameY sets it from isFiring on
        /// each update.
        /// </summary>
        public void resetNumFrames()
        {
            if (ele.State == 0)
            {
                ele.NumAnimFrames = 1;
                ele.NumAnimFramesTrunk = 1;
            }

            if (ele.State == 1)
            {
                ele.NumAnimFrames = 1;

            }

            if (ele.State == 2)
            {
                ele.NumAnimFrames = 4;
                ele.NumAnimFramesTrunk = 4;
            }
        }

        public override void Draw(GameCanvas canvas)
        {
            canvas.DrawElephantHead(ele.Position, Color.White, (int)ele.AnimFrameX, ele.NumAnimFrames, (int)ele.AnimFrameY, ele.ele_type);

            canvas.DrawElephantTrunk(ele.Position, Color.White, (int)ele.AnimFrameTrunkX, ele.NumAnimFramesTrunk, (int)ele.AnimFrameTrunkY, ele.rotation);

        }
    }
}
