using Microsoft.Xna.Framework;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;

namespace Beck
{
    /// <summary>
    /// OneShot object control
    /// 
    /// Used for animations, dust, player tele, enemy deaths, etc.
    /// </summary>
    public class OneShotController : ObjectController
    {
        private OneShotObject oneShot;      // Obj that it models

        /// <summary>
        /// Constructor
        /// 
        /// Associates pointer model
        /// </summary>
        public OneShotController(OneShotObject oneShot_in)                  
        { 
            // The owner reads Alive after Update to decide when to return the object to the pool.
            this.OneShot = oneShot_in;
        }

        public OneShotObject OneShot
        {
            get { return oneShot; }
            set { this.oneShot = value; }
        }

        public override void Remake()
        {

        }

        public override void SelfDestruct()
        {
            // Some one-shot objects have no body because they are only animations.
            if (OneShot.Body != null)
            {
                OneShot.Body.Dispose();
            }
        }

        /// <summary>
        /// Update object and return to pool if not alive (animation done)
        /// </summary>
        public override void Update()
        {
            // Alive turns false once the counter reaches NumAnimFrames, so no frame past the last
            // is drawn. Starting at 0 with speed 0.25 and 4 frames, it reaches 4 on the 16th update.
            OneShot.AnimFrameX += OneShot.AnimationSpeed;
            if(OneShot.AnimFrameX >= OneShot.NumAnimFrames){
                OneShot.AnimFrameX -= OneShot.NumAnimFrames;
                OneShot.Alive = false;
            }
        }

        // Thwere are multiple types of one shot objects, each one is selected for in this
        // draw and uses a slightly different one of the sprites given the type
        public override void Draw(GameCanvas canvas)
        {
            // The checks on Type are independent, so a type outside 1 to 9 draws nothing.
            if(OneShot.Type == 1){
                // Ball teleport animation
                canvas.DrawTelportBall(OneShot.Position, Color.White, (int)OneShot.AnimFrameX);
                // Type 1 draws two sprites in the same frame, one for the ball and one for the
                // player.
                canvas.DrawTelportPlayer(Color.White, (int)OneShot.AnimFrameX);
            }
            if (OneShot.Type == 2)
            {
                // Spider death animations
                canvas.DrawSpiderDeath(OneShot.Position, Color.White, (int)OneShot.AnimFrameX, OneShot.orientation, OneShot.direction);
            }
            if (OneShot.Type == 3)
            {
                // Elphpant death animation with trunk and head seprate and rotated
                canvas.DrawElephantHead(OneShot.Position, Color.White, (int)OneShot.AnimFrameX,4,1, OneShot.orientation);
                canvas.DrawElephantTrunk(OneShot.Position, Color.White, (int)OneShot.AnimFrameX, 4, 2, OneShot.rotation);
            }
            if (OneShot.Type == 4)
            {
                // Rhino death animation
                canvas.DrawRhino(OneShot.Position, Color.White, (int)OneShot.AnimFrameX, 4, 6 + OneShot.direction);
            }
            if (OneShot.Type == 5)
            {
                // Player death animation with a spring explotion diaframm
                canvas.DrawPlayer(OneShot.Position, Color.White, (int)OneShot.AnimFrameX, 7, 6, OneShot.direction, 255);
            }
            if (OneShot.Type == 6)
            {
                // Dust clouds
                canvas.DrawDust(OneShot.Position, Color.White, (int)OneShot.AnimFrameX, OneShot.direction);
            }
            if (OneShot.Type == 7)
            {
                // Rocket boom!!!
                canvas.DrawMissileExplosion(OneShot.Position, Color.White, (int)OneShot.AnimFrameX, OneShot.rotation);
            }
            if (OneShot.Type == 8)
            {
                // Lazor's flashy effect
                canvas.DrawLazerSplash(OneShot.Position, Color.White, (int)OneShot.AnimFrameX, OneShot.rotation);
            }
            if (OneShot.Type == 9)
            {
                // Feedback for giving player the ball on teleport (trail and a flash)
                canvas.DrawPlayerTele(OneShot.Position, Color.White, (int)OneShot.AnimFrameX, OneShot.direction);
                // Runs on every draw while the integer frame is 5, not just once, so startTint can
                // be called several times.
                if ((int)OneShot.AnimFrameX == 5)
                {
                    canvas.startTint(15);
                }
            }
        }



    }
}
