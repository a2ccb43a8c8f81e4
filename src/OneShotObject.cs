/*
 * Holds the data for an animation identified by a type code, pairing that code with a tag, a frame
 * count and a playback speed. The constructor stores the position, orientation, direction and
 * rotation as given and marks the object alive. It then sets the tag, speed and frame count from
 * the type code. Alive is the only member that clears the living flag, and the current frame
 * starts at 0 and changes only through AnimFrameX.
 */
using System;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;

namespace Beck
{
    // Class that represents a one shot animation
    // i.e. an animation which occurs once and then terminates (explosions, teleportation, animal death, etc.)
    public class OneShotObject : ObjectModel
    {
        // Member variables
        private int type;
        /// <summary>
        /// Current frame index; starts at 0 because the constructor never sets it.
        /// </summary>
        private float animFrameX;
        private float animationSpeed;
        private int numAnimFrames;
        /// <summary>
        /// Starts true; setting it false through Alive marks the object as no longer alive.
        /// </summary>
        private bool still_alive;
        /// <summary>
        /// Stored as passed; the class itself does not interpret them.
        /// </summary>
        public int orientation;
        public int direction;
        public float rotation;

        // Get and set member variables
        public int Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        public bool Alive
        {
            get
            {
                return this.still_alive;
            }
            set
            {
                this.still_alive = value;
            }
        }

        public float AnimationSpeed
        {
            get
            {
                return this.animationSpeed;
            }
            set
            {
                this.animationSpeed = value;
            }
        }

        public int NumAnimFrames
        {
            get
            {
                return this.numAnimFrames;
            }
            set
            {
                this.numAnimFrames = value;
            }
        }

        public float AnimFrameX
        {
            get
            {
                return this.animFrameX;
            }
            set
            {
                this.animFrameX = value;
            }
        }

        // Constructor
        // position - Position of one shot animation
        // type_of - Integer representing a certain animation
        public OneShotObject(Vector2 position, int type_of, int ori, int dir, float rot) : base(position, 0.0f)
        {
           // Every argument is copied before the type tests, so these fields are set even for
           // unknown codes.
           this.type = type_of;
           this.Position = position;
           this.still_alive = true;
           this.orientation = ori;
           this.direction = dir;
           this.rotation = rot;

            // Teleport
           if (this.type == 1)
           {
                this.Tag = "Teleport";
                this.animationSpeed = .25f;
                this.numAnimFrames = 11;
           }

           // Spider Death
           if (this.type == 2)
           {
               this.Tag = "Spider Death";
               this.animationSpeed = .25f;
               this.numAnimFrames = 4;
           }

           // Elephant Death
           if (this.type == 3)
           {
               this.Tag = "Elephant Death";
               this.animationSpeed = .25f;
               this.numAnimFrames = 4;
           }

           // Rhino Death
           if (this.type == 4)
           {
               this.Tag = "Rhino Death";
               this.animationSpeed = .25f;
               this.numAnimFrames = 4;
           }

           // Player Death
           if (this.type == 5)
           {
               this.Tag = "Player Death";
               this.animationSpeed = .25f;
               this.numAnimFrames = 4;
           }

           // Dust Cloud
           if (this.type == 6)
           {
               this.Tag = "Dust Cloud";
               this.animationSpeed = .25f;
               this.numAnimFrames = 3;
           }

           // Missile Explosion
           if (this.type == 7)
           {
               this.Tag = "Missile Explosion";
               this.animationSpeed = .25f;
               this.numAnimFrames = 5;
           }

            //Lazer Splash
           if (this.type == 8)
           {
               this.Tag = "Lazer Splash";
               this.animationSpeed = .25f;
               this.numAnimFrames = 3;
           }

           // Type 9 uses six frames at the same .25 speed as every other type.
           if (this.type == 9)
           {
               this.Tag = "Beck Teleport";
               this.animationSpeed = .25f;
               this.numAnimFrames = 6;
           }
         }
    }
}
