using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using System.Collections;

namespace Beck
{
    /// <summary>
    /// The level model of the game
    /// 
    /// 
    /// Used as a data structure to hold all the necessary management classes for the 
    /// game engine and physics engine to keep track of it's representation of 
    /// the loaded level. By holding unique instances it helps create a order
    /// of data.
    /// 
    /// </summary>
    public class LevelModel
    {

        private World world;                // World of physics engine
        /// <summary>
        /// X and Z are the horizontal limits and Y and W the vertical ones, with Y holding the
        /// larger value, as worldWidth and worldHeight read them.
        /// </summary>
        private Vector4 bounds;             // Bounds of current level

        // Controllers of data
        private PlayerController playerController;
        private BallController ballController;
        private CursorController cursorController;
        private DoorController doorController;
        /// <summary>
        /// Untyped tables: entries come back as object and must be cast to their real type.
        /// </summary>
        private Hashtable terrainTable;
        private Hashtable enemyTable;
        private Hashtable laserTable;
        private Hashtable rocketTable;
        private Hashtable oneShotTable;
        private bool enableAbilities;

		/*
		 * Getters and setters
		 */
        public PlayerController PlayerController
        {
            get { return playerController; }
            set { this.playerController = value; }
        }

        public BallController BallController
        {
            get { return ballController; }
            set { this.ballController = value; }
        }

        public CursorController CursorController
        {
            get { return cursorController; }
            set { this.cursorController = value; }
        }

        public DoorController DoorController
        {
            get { return doorController; }
            set { this.doorController = value; }
        }

        public Hashtable TerrainTable
        {
            get { return terrainTable; }
            set { this.terrainTable = value; }
        }

        public Hashtable EnemyTable
        {
            get { return enemyTable; }
            set { this.enemyTable = value; }
        }

        public Hashtable LaserTable
        {
            get { return laserTable; }
            set { this.laserTable = value; }
        }

        public Hashtable RocketTable
        {
            get { return rocketTable; }
            set { this.rocketTable = value; }
        }

        public Hashtable OneShotTable
        {
            get { return oneShotTable; }
            set { this.oneShotTable = value; }
        }

        public bool EnableAbilities
        {
            get { return enableAbilities; }
            set { this.enableAbilities = value; }
        }

        /// <summary>
        /// There is no setter, so the physics world is created once in the constructor and kept for
        /// the level's life.
        /// </summary>
        public World World
        {
            get { return world; }
        }

        public Vector4 Bounds
        {
            get { return bounds; }
        }

        public float X
        {
            get { return bounds.X; }
        }

        public float Y
        {
            get { return bounds.Y; }
        }

        /// <summary>
        /// With the default bounds this gives 1280 - 0 = 1280.
        /// </summary>
        public float worldWidth
        {
            get { return Bounds.Z - Bounds.X; }
        }

        /// <summary>
        /// This is Y minus W, so Y must be the larger value; with the default bounds it gives 740 -
        /// 0 = 740.
        /// </summary>
        public float worldHeight
        {
            get { return Bounds.Y - Bounds.W; }
        }

        /// <summary>
        /// Constructor
        /// 
        /// INITs the data structures.
        /// </summary>
        /// <param name="i"></param>
        public LevelModel(int i)
        {
            // Gravity points along +Y, the same way screen Y grows, so bodies fall downward on
            // screen.
            this.world = new World(new Vector2(0.0f, 9.8f));

            // The default bounds give a 1280 by 740 area, twice the (640, 370) offset the camera
            // centres on.
            this.bounds = new Vector4(0, 740, 1280, 0);
            
            // Obstacles
            TerrainTable = new Hashtable();
            // All tables start empty.
            EnemyTable = new Hashtable();
            LaserTable = new Hashtable();
			rocketTable = new Hashtable();
            oneShotTable = new Hashtable();
        }
    }
}
