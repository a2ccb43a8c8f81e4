/*
 * Runs a spider enemy each update: it syncs the display position from the body, places the firing
 * point on the side given by orientation, and zeroes velocity. It then either patrols and counts
 * down fire_time or, when that reaches zero, starts a shot. determineStates derives facing from
 * direction and state from isFiring. A state change restarts the animation with a new frame count
 * before the counter advances and determineFrameY picks the sprite row.
 */
using Microsoft.Xna.Framework;

namespace Beck
{
    public class SpiderController : EnemyController
    {
        private Spider spider;
        private int shoot;
        public Spider Spider
        {
            get { return spider; }
            set { spider = value; }
        }

        public SpiderController(Spider spider, int shoot)
        {
            this.Spider = spider;
            this.Enemy = this.Spider;
            // shoot is the firing interval in updates. It is kept to reload fire_time after every
            // shot.
            this.shoot = shoot;
            this.Spider.fire_time = shoot;
        }

        public override void Remake()
        {

        }

        public override void SelfDestruct()
        {
            Spider.Body.Dispose();
        }

        public override void Update()
        {
            Spider.Position = FarseerPhysics.ConvertUnits.ToDisplayUnits(Spider.Body.Position);

            if (spider.orientation == 0)
            {
                // The firing point sits one Height above or below, or one Width right or left, of
                // the center for orientations 0 to 3; other values leave it as it was.
                Spider.FiringPoint = new Vector2(Spider.X, Spider.Y - Spider.Height);
            }
            else if (spider.orientation == 1)
            {
                Spider.FiringPoint = new Vector2(Spider.X + spider.Width, Spider.Y);
            }
            else if (spider.orientation == 2)
            {
                Spider.FiringPoint = new Vector2(Spider.X, Spider.Y + Spider.Height);
            }
            else if (spider.orientation == 3)
            {
                Spider.FiringPoint = new Vector2(Spider.X - spider.Width, Spider.Y);
            }

            // Velocity and fire_now are cleared every update, so the spider moves only when
            // updateDirection sets a velocity, and a shot is signalled for one update only.
            Spider.VX = 0;
            Spider.VY = 0;
            spider.fire_now = false;

            // Patrol and countdown pause while a shot animates. With shoot at 120, the timer takes
            // 120 updates to reach 0 and the next update fires, so shots come every 121 idle
            // updates plus the animation.
            if (Spider.isFiring == 0)
            {
                if (Spider.fire_time > 0)
                {
                    updateDirection();
                    Spider.fire_time--;
                }

                else
                {
                    spider.isFiring = 4;
                    spider.fire_time = shoot;
                    spider.fire_now = true;
                }
            }

            determineStates();

            // isFiring doubles as the frame at which the fire animation ends. The switch to firing
            // restarts the counter at 0; once its whole part reaches 4 (16 advances at speed
            // 0.25), isFiring drops to 0 and the next update returns to moving. This test runs
            // before the reset, on a moving counter that never reaches 4.
            if (Spider.isFiring == (int)Spider.AnimFrameX)
            {
                Spider.isFiring = 0;
            }

            if (Spider.PrevState != Spider.State)
            {
                Spider.AnimFrameX = 0;
                Spider.PrevState = Spider.State;
                resetNumFrames();
            }

            Spider.AnimFrameX += Spider.AnimationSpeed;

            if (Spider.AnimFrameX >= Spider.NumAnimFrames)
            {
                Spider.AnimFrameX -= Spider.NumAnimFrames;
            }

            determineFrameY();
        }

        public void determineFrameY()
        {
            // Each state has two rows: the even row for LeftRight 1 and the odd row for LeftRight
            // 0.
            if (Spider.State == 0) // moving
            {
                if (Spider.LeftRight == 0)
                {
                    Spider.AnimFrameY = 1;
                }
                else
                {
                    Spider.AnimFrameY = 0;
                }
            }

            if (Spider.State == 1) // firing
            {
                if (Spider.LeftRight == 0)
                {
                    Spider.AnimFrameY = 3;
                }
                else
                {
                    Spider.AnimFrameY = 2;
                }
            }

            if (Spider.State == 2) // charging
            {
                if (Spider.LeftRight == 0)
                {
                    Spider.AnimFrameY = 5;
                }
                else
                {
                    Spider.AnimFrameY = 4;
                }
            }
        }

        public void resetNumFrames()
        {
            if (Spider.State == 0) // moving
            {
                Spider.NumAnimFrames = 4;
            }

            if (Spider.State == 1) // firing
            {
                Spider.NumAnimFrames = 5;
            }

            if (Spider.State == 2) // charging
            {
                Spider.NumAnimFrames = 4;
            }
        }

        /// <summary>
        /// direction sets the facing; any nonzero isFiring means the firing state, otherwise the
        /// spider is moving.
        /// </summary>
        public void determineStates()
        {
            if (Spider.direction == 0)
            {
                Spider.LeftRight = 1;
            }
            else if (Spider.direction == 1)
            {
                Spider.LeftRight = 0;
            }

            if (Spider.isFiring != 0)
            {
                Spider.State = 1;
            }
            else
            {
                Spider.State = 0;
            }
        }

        /// <summary>
        /// Takes one patrol step per call. Direction 0 sets speed 1 and shifts one from X to Y.
        /// When X is used up, that call only flips to direction 1, which moves the other way and
        /// shifts Y back to X. For example, (3, 0) goes to (0, 3) in three steps, pauses one
        /// update, and returns in three more.
        /// </summary>
        public void updateDirection()
        {
            if (Spider.spiderBounds.X == 0 && Spider.spiderBounds.Y == 0)
                return;

            if (Spider.direction == 0)
            {
                // Direction 0 moves along -X, -Y, +X or +Y for orientations 0 to 3; direction 1
                // moves the opposite way.
                if (Spider.spiderBounds.X > 0)
                {
                    if (Spider.orientation == 0)
                    {
                        Spider.VX = -1;
                    }
                    if (Spider.orientation == 1)
                    {
                        Spider.VY = -1;
                    }
                    if (Spider.orientation == 2)
                    {
                        Spider.VX = 1;
                    }
                    if (Spider.orientation == 3)
                    {
                        Spider.VY = 1;
                    }
                    Spider.spiderBounds.X -= 1;
                    Spider.spiderBounds.Y += 1;
                }
                else
                {
                    Spider.direction = 1;
                }
            }

            else if (Spider.direction == 1)
            {
                if (Spider.spiderBounds.Y > 0)
                {
                    if (Spider.orientation == 0)
                    {
                        Spider.VX = 1;
                    }
                    if (Spider.orientation == 1)
                    {
                        Spider.VY = 1;
                    }
                    if (Spider.orientation == 2)
                    {
                        Spider.VX = -1;
                    }
                    if (Spider.orientation == 3)
                    {
                        Spider.VY = -1;
                    }
                    Spider.spiderBounds.Y -= 1;
                    Spider.spiderBounds.X += 1;
                }
                else
                {
                    Spider.direction = 0;
                }
            }
        }

        public override void Draw(GameCanvas canvas)
        {
            canvas.DrawSpider(Spider.Position, Color.White, (int)Spider.AnimFrameX, Spider.NumAnimFrames, (int)Spider.AnimFrameY, Spider.orientation);
        }
    }
}
