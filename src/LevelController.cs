/*
 * Runs one level of a 2D physics game on a Farseer World. The constructor builds the player,
 * cursor, door, enemies and terrain from the parser's lists. process(dt) is called once per frame:
 * it steps the world, turns input into jumps, throws, recalls and super charges, updates every
 * controller, clears out dead objects, and refreshes ground and wall flags by ray casts. Collision
 * rules live in ContactStarted, which Farseer calls during World.Step. That handler removes lasers
 * and rockets at once but only flags enemies and the level outcome, which process acts on
 * afterwards. Enemies, lasers, rockets and effects live in hashtables on LevelModel keyed by their
 * model, and the handler finds them again by each body's UserData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics.Dynamics;
using FarseerPhysics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;

namespace Beck
{

    /// <summary>
    /// Besides the succeeded and failed flags, the state this class carries between process calls
    /// is the shared playerInput, successTimer and superChargeDelay; every game object itself lives
    /// on the LevelModel.
    /// </summary>
    public class LevelController
    {

        #region Private Variables

        //Controlls the Level Data
        public LevelModel level;

        //Controlls when the level succeeds
        private bool succeeded;

        //Controlls when the level fails
        private bool failed;

        //Player Input.
        public PlayerInput playerInput;

        //Level Succeeded timer.
        public int successTimer;

        /// <summary>
        /// Counts process calls after a Space throw: 0 means idle, a throw sets it to 1, and each
        /// call adds one until it reaches 5, when SuperCharge fires and the counter goes back to 0.
        /// </summary>
        private int superChargeDelay;

        /// <summary>
        /// Mouse state captured once in the constructor.
        /// </summary>
        private MouseState lastState;
        
        /// <summary>
        /// Sound bank that may stay null, since every Play call in this class is guarded by a null
        /// check.
        /// </summary>
        public AudioCanvas AU;
        #endregion

        #region Accessors

        public LevelModel Level
        {
            get { return level; }
            set { this.level = value; }
        }

        /// <summary>
        /// Set true by process once successTimer has run out, and written false on every call while
        /// the timer is idle at -1.
        /// </summary>
        public bool Succeeded
        {
            get { return succeeded; }
            set { this.succeeded = value; }
        }

        /// <summary>
        /// Set true by ContactStarted when a hazard touches a player who is neither disabled nor
        /// invincible; reaching the door sets it back to false.
        /// </summary>
        public bool Failed
        {
            get { return failed; }
            set { this.failed = value; }
        }
        #endregion
        
        /// <summary>
        /// This is the consructor for LevelController it passes in the level Parser. 
        /// </summary>
        /// <param name="lp"></param>
        public LevelController(LevelParser lp)
        {
            // The parser must already hold the level's World, because the contact handlers are
            // attached to it on the next lines.
            this.lastState = Mouse.GetState();
            this.Level = lp.CurrentLevel;

            // Subscribing before any body is created means every contact from the first World.Step
            // onward goes through ContactStarted, which decides per tag pair whether the two
            // bodies collide.
            Level.World.ContactManager.BeginContact += new BeginContactDelegate(ContactStarted);
            Level.World.ContactManager.EndContact += new EndContactDelegate(ContactEnded);
            // One PlayerInput is shared: MakeCursor and MakePlayer hand it to their controllers,
            // so it has to exist before those calls.
            playerInput = new PlayerInput();
            MakeCursor();
            MakeDoor(lp.DoorInfo.Item1, lp.DoorInfo.Item2, Level.World);
            // The player must be built before the enemy loops below, because MakeRhino and
            // MakeElephant read Level.PlayerController at the moment they run and pass it into
            // their controllers.
            MakePlayer(lp.PlayerInfo.Item1, lp.PlayerInfo.Item2, Level.World);
            // -1 marks the door as not yet reached; process counts down only from positive values.
            this.successTimer = -1;
            superChargeDelay = 0;

            // Spider tuples are (x, y, bounds x, bounds y, type, shoot), matching MakeSpider's
            // parameters; elephants and rhinos below use the same position-first layout.
            foreach (Tuple<float, float, float, float, int, int> spider in lp.SpiderList)
            {
                MakeSpider(new Vector2(spider.Item1, spider.Item2), new Vector2(spider.Item3, spider.Item4), spider.Item5, spider.Item6);
            }
            
            foreach (Tuple<float, float, int> elephant in lp.ElephantList)
            {
                MakeElephant(new Vector2(elephant.Item1, elephant.Item2), elephant.Item3);
            }

            foreach (Tuple<float, float, float, float, int> rhino in lp.RhinoList)
            {
                MakeRhino(new Vector2(rhino.Item1, rhino.Item2), new Vector2(rhino.Item3, rhino.Item4), rhino.Item5);
            }

            foreach (Tuple<float, float, float, float> terrain in lp.WallList)
            {
                // Wall tuples carry floats but terrain takes ints. Convert.ToInt32 rounds to
                // nearest with ties to even, so 12.5 becomes 12 and 13.5 becomes 14, where a cast
                // would truncate both.
                MakeTerrain(Convert.ToInt32(terrain.Item1), Convert.ToInt32(terrain.Item2), Level.World, Convert.ToInt32(terrain.Item3), Convert.ToInt32(terrain.Item4));
            }
        }
        /// <summary>
        /// This creates a new player.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        public void MakePlayer(int x, int y, World w)
        {
            // The controller shares playerInput and is stored on the level, replacing any previous
            // PlayerController.
            PlayerController controller = new PlayerController(playerInput);
            controller.Player = new Player(new Vector2(x, y), w);
            Level.PlayerController = controller;
        }
        /// <summary>
        /// This creates a new cursor.
        /// </summary>
        public void MakeCursor()
        {
            CursorController controller = new CursorController(playerInput);
            controller.Cursor = new Cursor(new Vector2(0, 0));
            Level.CursorController = controller;
        }
        /// <summary>
        /// This creates a new door.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        public void MakeDoor(int x, int y, World w)
        {
            DoorController controller = new DoorController();
            controller.Door = new Door(new Vector2(x, y), w);
            Level.DoorController = controller;
        }
        /// <summary>
        /// This makes a new piece of terrain.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="wor"></param>
        public void MakeTerrain(int x, int y, World wor,int wid,int hei)
        {
            // Only the Terrain built with last argument 0 is put into TerrainTable, keyed by the
            // terrain object itself.
            TerrainController controller = new TerrainController();
            controller.Terrain = new Terrain(new Vector2(x, y), 0, wor,wid,hei,0);
            Level.TerrainTable.Add(controller.Terrain, controller);
            controller.Terrain = new Terrain(new Vector2(x, y), 0, wor, wid, hei, 1);
            controller.Terrain = new Terrain(new Vector2(x, y), 0, wor, wid, hei, 2);
            controller.Terrain = new Terrain(new Vector2(x, y), 0, wor, wid, hei, 3);
        }
        /// <summary>
        /// This finds the Angle between the two points.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private double GetAngle(Vector2 position, Vector2 target)
        {
            // Both offsets are scaled by the same pixel-to-simulation factor, so their ratio, and
            // with it the angle, is the same as for the pixel offsets.
            float straight = ConvertUnits.ToSimUnits(target.X - position.X);
            float down = ConvertUnits.ToSimUnits(-(target.Y - position.Y));

            // -down equals target.Y - position.Y, so the result is atan(dy / dx), between -π/2 and
            // π/2. It gives the slope but not the side: offset (100, 100) and offset (-100, -100)
            // both give π/4, so callers take the side from LeftRight. When dx is 0 the float
            // division yields an infinity and Atan returns ±π/2.
            return Math.Atan(-down / straight);
        }
        
        /// <summary>
        /// This makes a ball.
        /// </summary>
        public void MakeBall(Vector2 pos, Vector2 target)
        {
            // Replaces the level's ball controller; both callers in process first check that
            // BallController is null, so a throw never replaces a ball still in play.
            Level.BallController = new BallController();
            Level.BallController.Ball = new Ball(pos, Level.World);
            if (AU != null) AU.throw_chuck.Play();
            // has_ball stays false until CatchBall or CatchBallRC sets it back.
            Level.PlayerController.has_ball = false;
            double angle = GetAngle(pos, target);

            //caps the mag for the ball to be thrown.
            Vector2 direction;
            // Because GetAngle only covers the right half-plane, facing picks the sign: facing 1
            // uses (cos, sin), any other value the negated vector. Example: a target at offset
            // (-100, 100) gives angle -π/4; facing left this becomes -(0.71, -0.71) × 6.5 ≈ (-4.6,
            // 4.6), which points toward the target.
            if (Level.PlayerController.Player.LeftRight == 1)
            {
                direction = Vector2.Multiply(new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)), 6.5f);
                Level.BallController.Ball.Body.ApplyForce(direction);

                // CatchBall accepts a catch only while timer is 0, so this nonzero value keeps the
                // thrower from catching the ball as it spawns.
                Level.BallController.Ball.timer = 5;
            }
            else
            {
                direction = Vector2.Multiply(-(new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle))), 6.5f);
                Level.BallController.Ball.Body.ApplyForce(direction);

                Level.BallController.Ball.timer = 5;
            }
        }
        /// <summary>
        /// This checks if a player can catch the ball and if it can it does.
        /// </summary>
        /// <returns></returns>
        public bool CatchBall()
        {
            // On success the ball's body is destroyed through SelfDestruct and both references are
            // cleared, so later checks in process see no ball and allow a new throw. The bool
            // becomes ContactStarted's answer, so a refused catch lets the ball pass through the
            // player.
            if (Level.BallController == null || Level.BallController.Ball == null || Level.BallController.Ball.timer != 0)
                return false;
            Level.BallController.SelfDestruct();
            Level.BallController.Ball = null;
            Level.BallController = null;
            Level.PlayerController.has_ball = true;

            return true;
        }

        /// <summary>
        /// Same as CatchBall but without the timer check, so the recall in process can pull the
        /// ball back at any moment, even right after a throw.
        /// </summary>
        public bool CatchBallRC()
        {
            if (Level.BallController == null || Level.BallController.Ball == null)
                return false;
            Level.BallController.SelfDestruct();
            Level.BallController.Ball = null;
            Level.BallController = null;
            Level.PlayerController.has_ball = true;

            return true;
        }
        /// <summary>
        /// This makes a one shot effect at the player's current location.
        /// </summary>
        /// <param name="pc"></param>
        public void MakePlayerTeleport(PlayerController pc)
        {
            // Adds a one-shot effect at the player's position with the player's facing; process
            // keeps it only while its Alive flag holds.
            OneShotController oneShotController = new OneShotController(new OneShotObject(pc.Player.Position, 9, 0, pc.Player.LeftRight, 0));
            Level.OneShotTable.Add(oneShotController.OneShot, oneShotController);
        }
        /// <summary>
        /// This makes the gore for hitting a wall.
        /// </summary>
        /// <param name="lc"></param>
        public void MakeLazerSplash(LaserController lc)
        {
            // A null controller is skipped. This happens when ContactStarted looks up a laser that
            // was already removed from LaserTable, since the Hashtable indexer returns null for a
            // missing key.
            if (lc != null)
            {
                if (AU != null) AU.lazer_splash.Play();
                OneShotController oneShotController = new OneShotController(new OneShotObject(lc.Laser.Position, 8, 0, 0, lc.Laser.Rotation));
                Level.OneShotTable.Add(oneShotController.OneShot, oneShotController);
            }
        }
        /// <summary>
        /// This makes the explosion for hitting a rocket on a surface.
        /// </summary>
        /// <param name="rc"></param>
        public void MakeMissileExplosion(RocketController rc)
        {
            // The null guard covers rockets already removed earlier in the same step, for the same
            // reason as in MakeLazerSplash.
            if (rc != null)
            {
                if (AU != null) AU.missile_explo.Play();
                OneShotController oneShotController = new OneShotController(new OneShotObject(rc.Rocket.Position, 7, 0, 0, rc.Rocket.Rotation));
                Level.OneShotTable.Add(oneShotController.OneShot, oneShotController);
            }
        }
        /// <summary>
        /// This makes the teleport for when the player teleports.
        /// </summary>
        public void MakeTeleport(Vector2 pos)
        {
            // Called with the ball's position before CatchBallRC destroys the ball, so the effect
            // marks where the ball was.
            OneShotController oneShotController = new OneShotController(new OneShotObject(pos, 1, 0, 0, 0));
            Level.OneShotTable.Add(oneShotController.OneShot, oneShotController);
        }
        public void MakeDust(PlayerController pc)
        {
            Vector2 pos = pc.Player.Position;
            // Places the dust 24 pixels further along Y than the player's position.
            pos.Y = pos.Y + 24;
            OneShotController oneShotController = new OneShotController(new OneShotObject(pos, 6, 0, pc.Player.LeftRight, 0));
            Level.OneShotTable.Add(oneShotController.OneShot, oneShotController);
        }
        /// <summary>
        /// This makes the gore for the player dying.
        /// </summary>
        /// <param name="pc"></param>
        public void MakePlayerDeath(PlayerController pc)
        {
            OneShotController oneShotController = new OneShotController(new OneShotObject(pc.Player.Position, 5, 0, pc.Player.LeftRight, 0));
            Level.OneShotTable.Add(oneShotController.OneShot, oneShotController);
        }
        /// <summary>
        /// This makes the gore for the spider dying.
        /// </summary>
        /// <param name="sc"></param>
        public void MakeSpiderDeath(SpiderController sc)
        {
            // Copies the spider's orientation and direction into the effect, so it has to run
            // while the controller's Spider is still set.
            OneShotController oneShotController = new OneShotController(new OneShotObject(sc.Spider.Position, 2, sc.Spider.orientation, sc.Spider.direction, 0));
            Level.OneShotTable.Add(oneShotController.OneShot, oneShotController);
        }
        /// <summary>
        /// Thsi makes the gore for the elephant dying.
        /// </summary>
        /// <param name="ec"></param>
        public void MakeEleDeath(ElephantController ec)
        {
            // The effect takes the elephant's type and rotation.
            OneShotController oneShotController = new OneShotController(new OneShotObject(ec.Elephant.Position, 3, ec.Elephant.ele_type, 0, ec.Elephant.rotation));
            Level.OneShotTable.Add(oneShotController.OneShot, oneShotController);
        }
        /// <summary>
        /// This makes the gore for when the rhino dies.
        /// </summary>
        /// <param name="rc"></param>
        public void MakeRhinoDeath(RhinoController rc)
        {
            OneShotController oneShotController = new OneShotController(new OneShotObject(rc.Rhino.Position, 4, 0, rc.Rhino.direction, 0));
            Level.OneShotTable.Add(oneShotController.OneShot, oneShotController);
        }
        /// <summary>
        /// This creates a spider.
        /// </summary>
        public void MakeSpider(Vector2 pos, Vector2 bounds, int spider_type, int shoot)
        {
            // Each enemy controller is keyed by its model in EnemyTable; ContactStarted finds it
            // again through body UserData, so the body's UserData and the key must be the same
            // object.
            SpiderController spiderController = new SpiderController(new Spider(pos, this.Level.World, bounds, spider_type), shoot);
            this.Level.EnemyTable.Add(spiderController.Spider, spiderController);
        }
        /// <summary>
        /// This creates a rhino.
        /// </summary>
        public void MakeRhino(Vector2 pos, Vector2 bounds, int dir)
        {
            RhinoController rhinoController = new RhinoController(new Rhino(pos, this.Level.World, bounds, dir), Level.PlayerController);
            this.Level.EnemyTable.Add(rhinoController.Rhino, rhinoController);
        }
        /// <summary>
        /// This creates an elephant.
        /// </summary>
        public void MakeElephant(Vector2 pos, int ele_type)
        {
            ElephantController elephantController = new ElephantController(new Elephant(pos, this.Level.World, ele_type), Level.PlayerController);
            this.Level.EnemyTable.Add(elephantController.Elephant, elephantController);
        }
        /// <summary>
        /// This creats a laser.
        /// </summary>
        public void MakeLaser(SpiderController spiderController)
        {
            // Fires from the spider's FiringPoint along its orientation; the velocity is the
            // laser's LaserDirection scaled by LASER_SPEED.
            Laser l = new Laser(spiderController.Spider.FiringPoint, spiderController.Spider.orientation, Level.World);
            LaserController laserController = new LaserController(l);
            laserController.Laser.Velocity = laserController.Laser.LaserDirection * Laser.LASER_SPEED;
            this.Level.LaserTable.Add(laserController.Laser, laserController);
            if (AU != null) AU.lazer_pew.Play();
        }

        /// <summary>
        /// thsi removes the laser.
        /// </summary>
        /// <param name="laserController"></param>
        public void RemoveLaser(LaserController laserController)
        {
            if (laserController == null)
                return;

            // SelfDestruct and the table removal run while Laser is still set, because the table
            // key is read from it; Hashtable.Remove throws on a null key.
            laserController.SelfDestruct();
            this.Level.LaserTable.Remove(laserController.Laser);
            laserController.Laser = null;
            laserController = null;
        }
        /// <summary>
        /// THis creates a rocket.
        /// </summary>
        /// <param name="elephantController"></param>
        public void MakeRocket(ElephantController elephantController)
        {
            // Spawns the rocket 45 pixels from the elephant in the direction of the player.
            // Example: a player straight along +X from the elephant gives an offset of (45, 0).
            Vector2 offset = Vector2.Normalize(Level.PlayerController.Player.Position - elephantController.Elephant.Position);
            offset *= 45;
            Rocket r = new Rocket(elephantController.Elephant.Position + offset, elephantController.rocketDirection, Level.World);
            RocketController rocketController = new RocketController(r);
            // The rocket's speed is ROCKET_SPEED, and it travels opposite to the elephant's
            // trunkDirection.
            rocketController.Rocket.Velocity = Vector2.Normalize(elephantController.trunkDirection) * -Rocket.ROCKET_SPEED;

            this.Level.RocketTable.Add(rocketController.Rocket, rocketController);
            if (AU != null) AU.missile_launch.Play();
        }
        /// <summary>
        /// This kills the player.
        /// </summary>
        /// <param name="deadEnemy"></param>
        public void RemovePlayer(PlayerController deadPlayer)
        {
            // A null controller, or one whose Player is already gone, leaves nothing to remove.
            if (deadPlayer == null)
                return;
            if (deadPlayer.Player == null)
            {
                deadPlayer = null;
                return;
            }
            // The death effect reads the player's position and facing, so it is made before
            // SelfDestruct.
            MakePlayerDeath(deadPlayer);

            this.Level.PlayerController = null;
            deadPlayer.SelfDestruct();
            deadPlayer = null;
        }
        /// <summary>
        /// This removes a rocket.
        /// </summary>
        /// <param name="rocketController"></param>
        public void RemoveRocket(RocketController rocketController)
        {
            // Returns at once for a null controller or one whose Rocket is already cleared, so a
            // second removal of the same rocket within one step does nothing.
            if (rocketController == null)
                return;
            if (rocketController.Rocket == null)
            {
                rocketController = null;
                return;
            }
            // Destroys the rocket, then removes its table entry while Rocket, the key, is still
            // set, and only then clears it.
            rocketController.SelfDestruct();
            this.Level.RocketTable.Remove(rocketController.Rocket);
            rocketController.Rocket = null;
            rocketController = null;
        }
        /// <summary>
        /// This removes a one shot such as the gore
        /// </summary>
        /// <param name="oneShotController"></param>
        public void RemoveOneShot(OneShotController oneShotController)
        {
            // Same pattern as RemoveRocket, applied to one-shot effects.
            if (oneShotController == null)
                return;
            if (oneShotController.OneShot == null)
            {
                oneShotController = null;
                return;
            }

            oneShotController.SelfDestruct();
            this.Level.OneShotTable.Remove(oneShotController.OneShot);
            oneShotController.OneShot = null;
            oneShotController = null;
        }
        /// <summary>
        /// this removes  spider.
        /// </summary>
        /// <param name="deadEnemy"></param>
        public void RemoveSpider(SpiderController deadEnemy)
        {
            if (deadEnemy == null)
                return;
            if (deadEnemy.Spider == null)
            {
                deadEnemy = null;
                return;
            }
            // The effect is made before the table entry and body go, since MakeSpiderDeath reads
            // the spider's position and facing.
            MakeSpiderDeath(deadEnemy);

            this.Level.EnemyTable.Remove(deadEnemy.Spider);
            if (AU != null) AU.spider_death.Play();
            deadEnemy.SelfDestruct();
            deadEnemy = null;
        }
        /// <summary>
        /// this removes an elephant.
        /// </summary>
        /// <param name="deadEnemy"></param>
        public void RemoveElephant(ElephantController deadEnemy)
        {
            if (deadEnemy == null)
                return;
            if (deadEnemy.Elephant == null)
            {
                deadEnemy = null;
                return;
            }
            // Effect, table removal, sound, then SelfDestruct, in the same order as RemoveSpider.
            MakeEleDeath(deadEnemy);

            this.Level.EnemyTable.Remove(deadEnemy.Elephant);
            if (AU != null) AU.ele_death.Play();
            deadEnemy.SelfDestruct();
            deadEnemy = null;
            
        }
        /// <summary>
        /// this removes a rhino.
        /// </summary>
        /// <param name="deadEnemy"></param>
        public void RemoveRhino(RhinoController deadEnemy)
        {
            if (deadEnemy == null)
                return;
            if (deadEnemy.Rhino == null)
            {
                deadEnemy = null;
                return;
            }
            MakeRhinoDeath(deadEnemy);

            this.Level.EnemyTable.Remove(deadEnemy.Rhino);
            if (AU != null) AU.rino_death.Play();
            deadEnemy.SelfDestruct();
            deadEnemy = null;
        }

        /// <summary>
        /// True when the ball is more than 2 units past the rhino's X on the side chosen by
        /// direction: to its left for direction 0, to its right for any other value. Example: rhino
        /// at X 100 with direction 0; a ball at 97 gives true, a ball at 99 gives false, because
        /// the 2-unit band counts as the other side. ContactStarted treats false as a hit on the
        /// deflecting side.
        /// </summary>
        public bool rightSide(Ball ball, Rhino rhino)
        {
            if (rhino.direction == 0)
                return ball.X < rhino.X - 2;
            else
                return ball.X > rhino.X + 2;
        }

        /// <summary>
        /// Each flag is cleared first and set only if its ray reaches a body with the wanted tag,
        /// so it reflects this frame alone. Ray ends are stored in pixels and converted to
        /// simulation units for World.RayCast.
        /// </summary>
        private void Raycast()
        {
            Level.PlayerController.Player.leftFootGrounded = false;
            // Farseer callback returns: -1 skips the fixture and continues, 0 ends the cast, and a
            // fraction clips the ray at that hit. Untagged bodies are skipped, a Floor hit sets
            // the flag, and any other tagged body ends the cast. Fixtures are not reported in
            // distance order, so a non-floor body reported first can end the cast before a floor
            // is seen.
            Level.World.RayCast(delegate(Fixture f, Vector2 p, Vector2 n, float fr)
            {
                if (f.Body.UserData != null)
                {
                    // Any body that has UserData must hold an ObjectModel, or this cast throws.
                    String tag = ((ObjectModel)f.Body.UserData).Tag;
                    if (tag == "Floor")
                    {
                        Level.PlayerController.Player.leftFootGrounded = true;
                        return fr;
                    }
                    else return 0.0f;
                }
                else return -1.0f;
            }, new Vector2(ConvertUnits.ToSimUnits(Level.PlayerController.Player.leftRayStart.X), ConvertUnits.ToSimUnits(Level.PlayerController.Player.leftRayStart.Y)), new Vector2(ConvertUnits.ToSimUnits(Level.PlayerController.Player.leftRayEnd.X), ConvertUnits.ToSimUnits(Level.PlayerController.Player.leftRayEnd.Y)));

            Level.PlayerController.Player.rightFootGrounded = false;
            Level.World.RayCast(delegate(Fixture f, Vector2 p, Vector2 n, float fr)
            {
                if (f.Body.UserData != null)
                {
                    String tag = ((ObjectModel)f.Body.UserData).Tag;
                    if (tag == "Floor")
                    {
                        Level.PlayerController.Player.rightFootGrounded = true;
                        return fr;
                    }
                    else return 0.0f;
                }
                else return -1.0f;
            }, new Vector2(ConvertUnits.ToSimUnits(Level.PlayerController.Player.rightRayStart.X), ConvertUnits.ToSimUnits(Level.PlayerController.Player.rightRayStart.Y)), new Vector2(ConvertUnits.ToSimUnits(Level.PlayerController.Player.rightRayEnd.X), ConvertUnits.ToSimUnits(Level.PlayerController.Player.rightRayEnd.Y)));

            // Wall rays look for the same Floor tag as the foot rays, so any floor-tagged body
            // beside the player counts as a wall.
            Level.PlayerController.Player.leftTouchingWall = false;
            Level.World.RayCast(delegate(Fixture f, Vector2 p, Vector2 n, float fr)
            {
                if (f.Body.UserData != null)
                {
                    String tag = ((ObjectModel)f.Body.UserData).Tag;
                    if (tag == "Floor")
                    {
                        Level.PlayerController.Player.leftTouchingWall = true;
                        return fr;
                    }
                    else return 0.0f;
                }
                else return -1.0f;
            }, new Vector2(ConvertUnits.ToSimUnits(Level.PlayerController.Player.leftWallRayStart.X), ConvertUnits.ToSimUnits(Level.PlayerController.Player.leftWallRayStart.Y)), new Vector2(ConvertUnits.ToSimUnits(Level.PlayerController.Player.leftWallRayEnd.X), ConvertUnits.ToSimUnits(Level.PlayerController.Player.leftWallRayEnd.Y)));

            Level.PlayerController.Player.rightTouchingWall = false;
            Level.World.RayCast(delegate(Fixture f, Vector2 p, Vector2 n, float fr)
            {
                if (f.Body.UserData != null)
                {
                    String tag = ((ObjectModel)f.Body.UserData).Tag;
                    if (tag == "Floor")
                    {
                        Level.PlayerController.Player.rightTouchingWall = true;
                        return fr;
                    }
                    else return 0.0f;
                }
                else return -1.0f;
            }, new Vector2(ConvertUnits.ToSimUnits(Level.PlayerController.Player.rightWallRayStart.X), ConvertUnits.ToSimUnits(Level.PlayerController.Player.rightWallRayStart.Y)), new Vector2(ConvertUnits.ToSimUnits(Level.PlayerController.Player.rightWallRayEnd.X), ConvertUnits.ToSimUnits(Level.PlayerController.Player.rightWallRayEnd.Y)));

            // Only rhinos get rays; enemies are picked out by Tag and then cast to Rhino.
            foreach (Enemy enemy in Level.EnemyTable.Keys)
            {
                if (enemy.Tag == "Rhino")
                {
                    Rhino rhino = (Rhino)enemy;
                    rhino.leftGrounded = false;
                    rhino.rightGrounded = false;

                    rhino.leftObstructed = false;
                    rhino.rightObstructed = false;

                    // canCharge is set only by the last ray below, which looks for a Player body
                    // between chargeRayStart and chargeRayEnd.
                    rhino.canCharge = false;

                    Level.World.RayCast(delegate(Fixture f, Vector2 p, Vector2 n, float fr)
                    {
                        if (f.Body.UserData != null)
                        {
                            String tag = ((ObjectModel)f.Body.UserData).Tag;
                            if (tag == "Floor")
                            {
                                rhino.leftGrounded = true;
                                return fr;
                            }
                            else return 0.0f;
                        }
                        else return -1.0f;
                    }, new Vector2(ConvertUnits.ToSimUnits(rhino.leftRayStart.X), ConvertUnits.ToSimUnits(rhino.leftRayStart.Y)), new Vector2(ConvertUnits.ToSimUnits(rhino.leftRayEnd.X), ConvertUnits.ToSimUnits(rhino.leftRayEnd.Y)));

                    Level.World.RayCast(delegate(Fixture f, Vector2 p, Vector2 n, float fr)
                    {
                        if (f.Body.UserData != null)
                        {
                            String tag = ((ObjectModel)f.Body.UserData).Tag;
                            if (tag == "Floor")
                            {
                                rhino.rightGrounded = true;
                                return fr;
                            }
                            else return 0.0f;
                        }
                        else return -1.0f;
                    }, new Vector2(ConvertUnits.ToSimUnits(rhino.rightRayStart.X), ConvertUnits.ToSimUnits(rhino.rightRayStart.Y)), new Vector2(ConvertUnits.ToSimUnits(rhino.rightRayEnd.X), ConvertUnits.ToSimUnits(rhino.rightRayEnd.Y)));

                    Level.World.RayCast(delegate(Fixture f, Vector2 p, Vector2 n, float fr)
                    {
                        if (f.Body.UserData != null)
                        {
                            String tag = ((ObjectModel)f.Body.UserData).Tag;
                            if (tag == "Floor")
                            {
                                rhino.leftObstructed = true;
                                return fr;
                            }
                            else return 0.0f;
                        }
                        else return -1.0f;
                    }, new Vector2(ConvertUnits.ToSimUnits(rhino.leftWallRayStart.X), ConvertUnits.ToSimUnits(rhino.leftWallRayStart.Y)), new Vector2(ConvertUnits.ToSimUnits(rhino.leftWallRayEnd.X), ConvertUnits.ToSimUnits(rhino.leftWallRayEnd.Y)));

                    Level.World.RayCast(delegate(Fixture f, Vector2 p, Vector2 n, float fr)
                    {
                        if (f.Body.UserData != null)
                        {
                            String tag = ((ObjectModel)f.Body.UserData).Tag;
                            if (tag == "Floor")
                            {
                                rhino.rightObstructed = true;
                                return fr;
                            }
                            else return 0.0f;
                        }
                        else return -1.0f;
                    }, new Vector2(ConvertUnits.ToSimUnits(rhino.rightWallRayStart.X), ConvertUnits.ToSimUnits(rhino.rightWallRayStart.Y)), new Vector2(ConvertUnits.ToSimUnits(rhino.rightWallRayEnd.X), ConvertUnits.ToSimUnits(rhino.rightWallRayEnd.Y)));

                    Level.World.RayCast(delegate(Fixture f, Vector2 p, Vector2 n, float fr)
                    {
                        if (f.Body.UserData != null)
                        {
                            String tag = ((ObjectModel)f.Body.UserData).Tag;
                            if (tag == "Player")
                            {
                                rhino.canCharge = true;
                                return fr;
                            }
                            else return 0.0f;
                        }
                        else return -1.0f;
                    }, new Vector2(ConvertUnits.ToSimUnits(rhino.chargeRayStart.X), ConvertUnits.ToSimUnits(rhino.chargeRayStart.Y)), new Vector2(ConvertUnits.ToSimUnits(rhino.chargeRayEnd.X), ConvertUnits.ToSimUnits(rhino.chargeRayEnd.Y)));
                }
            }

        }

        /// <summary>
        /// This is the process for the level.
        /// </summary>
        /// <param name="dt"></param>
        public void process(float dt)
        {
            // Stepping first means ContactStarted runs inside this call, before anything below
            // reads timeToDie, Failed or successTimer.
            this.Level.World.Step(dt);
            // Input is read only once the player's time_in passes 400; before that, playerInput is
            // not refreshed here.
            if (this.Level.PlayerController.Player.time_in > 400)
                playerInput.ReadInput();


            // successTimer is -1 when idle, is set to 50 by the door contact, and drops by one per
            // call. The contact fires in the step above, so the call that reaches the door already
            // lowers it to 49, and succeeded turns true on the 51st call counting that one.
            // Invincibility lasts only while the timer is above 0.
            if (successTimer > 0)
            {
                successTimer--;
            }
            else if (successTimer == 0)
            {
                succeeded = true;
                Level.PlayerController.Player.isInvincible = false;
            }
            else
            {   
                succeeded = false;
                Level.PlayerController.Player.isInvincible = false;
            }

            // Space throw: needs Charge above 2 and no ball in play. It sets the throw angle and
            // facing the same way the input-driven throw below does, and it arms superChargeDelay.
            if (Keyboard.GetState().IsKeyDown(Keys.Space) && this.Level.PlayerController.Player.Charge > 2 && Level.BallController == null)
            {
                Level.PlayerController.throw_ang = GetAngle(Level.PlayerController.Player.Position, Level.PlayerController.playerInput.mousePosition);
                Level.PlayerController.Player.IsThrowing = true;
                if (Level.PlayerController.playerInput.mousePosition.X > Level.PlayerController.Player.Position.X)
                {
                    Level.PlayerController.Player.LeftRight = 1;
                }
                else
                {
                    Level.PlayerController.Player.LeftRight = 0;
                }
                MakeBall(Level.PlayerController.Player.Position, Level.PlayerController.playerInput.mousePosition);
                // Set to 1 here, the counter is raised to 2 in this same call. The next three
                // calls take it to 3, 4 and 5, so SuperCharge turns true on the third call after
                // the throw.
                superChargeDelay = 1;
            }


            if (superChargeDelay > 0)
                superChargeDelay++;
            // Every call overwrites SuperCharge, so it is true only on the call where the counter
            // reaches 5, whatever ReadInput put there.
            if (superChargeDelay == 5)
            {
                playerInput.SuperCharge = true;
                superChargeDelay = 0;
            }
            else
                playerInput.SuperCharge = false;

            // This runs after the delay logic so that, in a level with abilities disabled, a
            // SuperCharge just set above is cleared along with Teleport.
            if (!this.level.EnableAbilities)
            {
                playerInput.SuperCharge = false;
                playerInput.Teleport = false;
            }

            if (this.Level.PlayerController != null)
            {
                this.Level.PlayerController.Update();
                // Ground jump: ResetDynamics clears earlier motion so it does not add to the jump,
                // then VY is set to -4.3 and further jumps are blocked until jumpTimer, now 20, is
                // back to 0.
                if (this.Level.PlayerController.Player.IsGrounded == true &&
                    this.Level.PlayerController.Player.jumpTimer == 0 &&
                    this.Level.PlayerController.Player.isDead == false)
                {
                    if (playerInput.Jumping)
                    {
                        this.Level.PlayerController.Player.Body.ResetDynamics();
                        this.Level.PlayerController.Player.VY = -4.3f;
                        this.Level.PlayerController.Player.jumpTimer = 20;
                        MakeDust(this.Level.PlayerController);
                    }
                }
                // Wall jumps need jumpTimer 0, which a ground jump in this call has just set to
                // 20, so at most one jump happens per call. The right wall jump uses +3 on X and
                // the left one -3, both with the ground jump's -4.3 on Y.
                if (playerInput.Jumping == true &&
                    this.Level.PlayerController.Player.canWallJumpRight == true &&
                    this.Level.PlayerController.Player.jumpTimer == 0 &&
                    this.Level.PlayerController.Player.isDead == false)
                {
                    this.Level.PlayerController.Player.Body.ResetDynamics();
                    this.Level.PlayerController.Player.Body.LinearVelocity = new Vector2(3, -4.3f);
                    // The model's Velocity is copied from the body so the two agree after the
                    // change.
                    this.Level.PlayerController.Player.Velocity = this.Level.PlayerController.Player.Body.LinearVelocity;
                    this.Level.PlayerController.Player.jumpTimer = 20;
                }
                else if (playerInput.Jumping == true &&
                    this.Level.PlayerController.Player.canWallJumpLeft == true &&
                    this.Level.PlayerController.Player.jumpTimer == 0 &&
                    this.Level.PlayerController.Player.isDead == false)
                {
                    this.Level.PlayerController.Player.Body.ResetDynamics();
                    this.Level.PlayerController.Player.Body.LinearVelocity = new Vector2(-3, -4.3f);
                    this.Level.PlayerController.Player.Velocity = this.Level.PlayerController.Player.Body.LinearVelocity;
                    this.Level.PlayerController.Player.jumpTimer = 20;
                }
            }

            if (this.Level.BallController != null)
            {
                this.Level.BallController.Update();
            }
            if (this.Level.CursorController != null)
            {
                this.Level.CursorController.Update();
            }
            if (this.Level.DoorController != null)
            {
                this.Level.DoorController.Update();
            }
            // Input-driven throw: unlike the Space throw, it needs no Charge and does not arm the
            // supercharge delay. If the Space branch threw in this call, BallController is no
            // longer null and this branch is skipped.
            if (Level.PlayerController != null && Level.BallController == null && Level.PlayerController.playerInput.Throwing == true && !Level.PlayerController.Player.isDead)
            {   
                Level.PlayerController.Player.IsThrowing = true;
                if (Level.PlayerController.playerInput.mousePosition.X > Level.PlayerController.Player.Position.X)
                {
                    Level.PlayerController.Player.LeftRight = 1;
                }
                else
                {
                    Level.PlayerController.Player.LeftRight = 0;
                }
                MakeBall(Level.PlayerController.Player.Position, Level.PlayerController.playerInput.mousePosition);

            }

            // Recall costs 3 Charge. The effect is placed at the ball first because CatchBallRC
            // destroys it, and with the ball gone the supercharge block below is skipped for this
            // call.
            if (this.Level.BallController != null && playerInput.Teleport == true && this.Level.PlayerController.Player.Charge >= 3 && !this.Level.PlayerController.Player.isDead)
            {
                this.MakeTeleport(this.Level.BallController.Ball.Position);
                this.CatchBallRC();
                if (AU != null) AU.recall_chuck.Play();
                this.Level.PlayerController.Player.Charge -= 3;
            }
            // Super charge costs 3 Charge and starts a cooldown of 25. While the cooldown is above
            // 0, ContactStarted lets the ball pass through enemies and destroy rockets.
            if (this.Level.BallController != null && playerInput.SuperCharge == true && this.Level.PlayerController.Player.SuperChargeCooldown == 0 && this.Level.PlayerController.Player.Charge >= 3)
            {
                // The velocity is read before ResetDynamics zeroes the body's motion, then written
                // back scaled by 1.5, so (4, -2) becomes (6, -3).
                Vector2 vel = this.Level.BallController.Ball.Velocity;
                this.Level.BallController.Ball.Body.ResetDynamics();
                this.Level.BallController.Ball.Velocity = Vector2.Multiply(vel, 1.5f);
                this.Level.PlayerController.Player.SuperChargeCooldown = 25;
                if (AU != null) AU.super_chuck.Play();
                this.Level.PlayerController.Player.Charge -= 3;
            }

            // The ball's superCharge flag mirrors whether the cooldown is above 0.
            if (this.Level.BallController != null && Level.PlayerController.Player.SuperChargeCooldown > 0)
            {
                this.Level.BallController.Ball.superCharge = true;
            }
            if (this.Level.BallController != null && Level.PlayerController.Player.SuperChargeCooldown == 0)
            {
                this.Level.BallController.Ball.superCharge = false;
            }

            // Dead enemies are collected here and removed after the loop, since removing from
            // EnemyTable while enumerating its Values would make the Hashtable enumerator throw.
            List<SpiderController> deadSpiders = new List<SpiderController>();
            List<ElephantController> deadEles = new List<ElephantController>();
            List<RhinoController> deadRhinos = new List<RhinoController>();
            foreach (EnemyController enemyCont in this.Level.EnemyTable.Values)
            {
                if (enemyCont.Enemy.Tag == "Spider")
                {
                    // The spider's fire request is cleared before the laser is made, so each
                    // request yields one laser.
                    if (((SpiderController)enemyCont).Spider.fire_now)
                    {
                        ((SpiderController)enemyCont).Spider.fire_now = false;
                        MakeLaser((SpiderController)enemyCont);
                    }
                    //Remove the enemies.
                    if (((SpiderController)enemyCont).timeToDie)
                        deadSpiders.Add((SpiderController)enemyCont);
                }
                else if (enemyCont.Enemy.Tag == "Elephant")
                {
                    if (((ElephantController)enemyCont).Elephant.fire_now)
                    {
                        MakeRocket((ElephantController)enemyCont);
                    }
                    if (((ElephantController)enemyCont).timeToDie)
                        deadEles.Add((ElephantController)enemyCont);

                }
                else if (enemyCont.Enemy.Tag == "Rhino")
                {
                    if (((RhinoController)enemyCont).timeToDie)
                        deadRhinos.Add((RhinoController)enemyCont);
                }
                // timeToDie is tested before Update, so an enemy flagged during its own Update is
                // collected on the next call.
                enemyCont.Update();
            }

            // Each list is drained from the front: elephants first, then spiders, then rhinos,
            // each getting its death effect and sound through its Remove method.
            while (deadEles.Count > 0 )
            {
                ElephantController deadEle = deadEles[0];
                deadEles.Remove(deadEle);
                RemoveElephant(deadEle);
            }

            while (deadSpiders.Count > 0)
            {
                SpiderController deadSpider = deadSpiders[0];
                deadSpiders.Remove(deadSpider);
                RemoveSpider(deadSpider);
            }

            while (deadRhinos.Count > 0)
            {
                RhinoController deadRhino = deadRhinos[0];
                deadRhinos.Remove(deadRhino);
                RemoveRhino(deadRhino);
            }

            // Lasers are only updated here; ContactStarted removes them when they hit something.
            foreach (LaserController laserController in Level.LaserTable.Values)
            {
                laserController.Update();
            }
            // Rockets follow the same collect-then-remove pattern, but the check comes after
            // Update, so a rocket flagged by ContactStarted or by its own update is removed in
            // this same call.
            List<RocketController> deadRockets = new List<RocketController>();
            foreach (RocketController rc in this.Level.RocketTable.Values)
            {
                
                rc.Update();
                if (rc.timeToDie)
                    deadRockets.Add(rc);
            }

            while (deadRockets.Count > 0)
            {
                RocketController deadRocket = deadRockets[0];
                deadRockets.Remove(deadRocket);
                RemoveRocket(deadRocket);
            }

            // Effects are filtered by building a new table of the ones still Alive and swapping it
            // in, instead of removing entries mid-enumeration; finished effects drop out of the
            // level.
            Hashtable oneShotT = new Hashtable();
            foreach (OneShotController oneShotCont in this.Level.OneShotTable.Values)
            {
                oneShotCont.Update();
                if (oneShotCont.OneShot.Alive)
                    oneShotT.Add(oneShotCont.OneShot, oneShotCont);
            }
            this.Level.OneShotTable = oneShotT;

            // Ray casts run last, so the flags read by the next call's updates describe positions
            // after this call's step and updates.
            Raycast();
        }

        /// <summary>
        /// Farseer calls this during World.Step for each new contact. Returning false disables the
        /// contact so the bodies pass through each other; true lets them collide. Tag pairs are
        /// tested in order and the first match decides.
        /// </summary>
        private bool ContactStarted(Contact contact)
        {
          
            Body bodyA = contact.FixtureA.Body;
            Body bodyB = contact.FixtureB.Body;

            // Unlike Raycast, this does not check for null UserData, so every body in the world
            // must carry an ObjectModel.
            String tagA =  ((ObjectModel)bodyA.UserData).Tag;
            String tagB = ((ObjectModel)bodyB.UserData).Tag;

            
            // A dead player collides with nothing.
            if ((tagA == "Player" || tagB == "Player") && Level.PlayerController.Player.isDead == true)
            {
                return false;
            }

            // When the ball touches the player, the catch result decides the contact, so a ball
            // whose timer is still running passes through the player.
            if (tagA == "Ball" && tagB == "Player" ||
                tagB == "Ball" && tagA == "Player")
            {
                return CatchBall();
            }
            else if (tagA == "Floor" && tagB == "Laser" ||
                tagB == "Floor" && tagA == "Laser" ||
                tagA == "Elephant" && tagB == "Laser" ||
                tagB == "Elephant" && tagA == "Laser" ||
                tagA == "Rhino" && tagB == "Laser" ||
                tagB == "Rhino" && tagA == "Laser")
            {
                // Laser hits floor, elephant or rhino: splash, then removal, with the splash first
                // because it reads the laser's position. A laser already removed looks up as null
                // and both calls return at once. This branch falls through to the final return
                // true.
                if (tagA == "Laser")
                {
                    MakeLazerSplash((LaserController)Level.LaserTable[bodyA.UserData]);
                    RemoveLaser((LaserController)Level.LaserTable[bodyA.UserData]);
                }
                if (tagB == "Laser")
                {
                    MakeLazerSplash((LaserController)Level.LaserTable[bodyB.UserData]);
                    RemoveLaser((LaserController)Level.LaserTable[bodyB.UserData]);
                }
            }
            else if (tagA == "Elephant" && tagB == "Rocket" ||
                tagB == "Elephant" && tagA == "Rocket")
            {
                // Only a rocket the ball has bounced back (ricoed) kills an elephant, adding 1
                // Charge; the explosion is made before RemoveRocket clears the rocket.
                if (tagA == "Rocket" && Level.RocketTable[bodyA.UserData] != null && ((RocketController)Level.RocketTable[bodyA.UserData]).ricoed == true)
                {
                    MakeMissileExplosion((RocketController)Level.RocketTable[bodyA.UserData]);
                    RemoveRocket((RocketController)Level.RocketTable[bodyA.UserData]);
                    ((ElephantController)Level.EnemyTable[bodyB.UserData]).timeToDie = true;
                    Level.PlayerController.Player.Charge += 1;
                }
                if (tagB == "Rocket" && Level.RocketTable[bodyB.UserData] != null && ((RocketController)Level.RocketTable[bodyB.UserData]).ricoed == true)
                {
                    MakeMissileExplosion((RocketController)Level.RocketTable[bodyB.UserData]);
                    RemoveRocket((RocketController)Level.RocketTable[bodyB.UserData]);
                    ((ElephantController)Level.EnemyTable[bodyA.UserData]).timeToDie = true;
                    Level.PlayerController.Player.Charge += 1;
                }
                // Rockets always pass through elephants, ricoed or not.
                return false;
            }
            else if (tagA == "Floor" && tagB == "Rocket" ||
                tagB == "Floor" && tagA == "Rocket" || 
                tagA == "Spider" && tagB == "Rocket" ||
                tagB == "Spider" && tagA == "Rocket" ||
                tagA == "Rhino" && tagB == "Rocket" ||
                tagB == "Rhino" && tagA == "Rocket")
            {   
                if (tagA == "Rocket")
                {
                    MakeMissileExplosion((RocketController)Level.RocketTable[bodyA.UserData]);
                    // A ricoed rocket kills a spider it hits. Charge rises only if the spider was
                    // not already dying, so two hits in one step count once. Any rocket hitting
                    // floor, spider or rhino explodes and is removed.
                    if (Level.RocketTable[bodyA.UserData] != null && ((RocketController)Level.RocketTable[bodyA.UserData]).ricoed == true && tagB == "Spider")
                    {
                        if (!((SpiderController)Level.EnemyTable[bodyB.UserData]).timeToDie)
                            Level.PlayerController.Player.Charge += 1;
                        ((SpiderController)Level.EnemyTable[bodyB.UserData]).timeToDie = true;
                    }
                    RemoveRocket((RocketController)Level.RocketTable[bodyA.UserData]);
                }
                if (tagB == "Rocket")
                {
                    MakeMissileExplosion((RocketController)Level.RocketTable[bodyB.UserData]);
                    if (Level.RocketTable[bodyB.UserData] != null && ((RocketController)Level.RocketTable[bodyB.UserData]).ricoed == true && tagA == "Spider")
                    {
                        if (!((SpiderController)Level.EnemyTable[bodyA.UserData]).timeToDie)
                            Level.PlayerController.Player.Charge += 1;
                        ((SpiderController)Level.EnemyTable[bodyA.UserData]).timeToDie = true;
                    }
                    RemoveRocket((RocketController)Level.RocketTable[bodyB.UserData]);
                }
            }
            else if (tagA == "Rocket" && tagB == "Ball")
            {
                // A super-charged ball destroys the rocket and passes through it. Otherwise the
                // ball bounces off the rocket, which is marked ricoed and, the first time, sent
                // back the way it came.
                if (this.Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    if (Level.RocketTable[bodyA.UserData] != null)
                        ((RocketController)Level.RocketTable[bodyA.UserData]).timeToDie = true;
                    return false;
                }
                else
                {
                    // The ricoed guard reverses the rocket only on its first bounce: a velocity of
                    // (5, 0) becomes (-5, 0), and later bounces leave it unchanged.
                    if (Level.RocketTable[bodyA.UserData] != null && !((RocketController)Level.RocketTable[bodyA.UserData]).ricoed)
                        ((RocketController)Level.RocketTable[bodyA.UserData]).Rocket.Velocity *= -1;
                    if (Level.RocketTable[bodyA.UserData] != null)
                        ((RocketController)Level.RocketTable[bodyA.UserData]).ricoed = true;
                    return true;
                }
            }else if(tagB == "Rocket" && tagA == "Ball")
            {
                if (this.Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    if (Level.RocketTable[bodyB.UserData] != null)
                        ((RocketController)Level.RocketTable[bodyB.UserData]).timeToDie = true;
                    return false;
                }
                else
                {
                    if (Level.RocketTable[bodyB.UserData] != null && !((RocketController)Level.RocketTable[bodyB.UserData]).ricoed)
                        ((RocketController)Level.RocketTable[bodyB.UserData]).Rocket.Velocity *= -1;
                    if (Level.RocketTable[bodyB.UserData] != null)
                        ((RocketController)Level.RocketTable[bodyB.UserData]).ricoed = true;
                    return true;
                }
            }
            else if (tagA == "Spider" && tagB == "Player"  ||
                tagB == "Spider" && tagA == "Player" ||
                tagB == "Rhino" && tagA == "Player" ||
                tagA == "Rhino" && tagB == "Player" ||
                tagB == "Elephant" && tagA == "Player" ||
                tagA == "Elephant" && tagB == "Player" ||
                tagB == "Rocket" && tagA == "Player" ||
                tagA == "Rocket" && tagB == "Player" ||
                tagB == "Laser" && tagA == "Player" ||
                tagA == "Laser" && tagB == "Player")
            {
                // The hit is ignored only when the player is both dead and disabled.
                if (this.Level.PlayerController.Player.isDead == true && this.Level.PlayerController.Player.disabled == true)
                    return false;

                // A rocket or laser that touches the player explodes or splashes and is removed
                // whether or not the player is harmed.
                if (tagA == "Rocket")
                {
                    MakeMissileExplosion((RocketController)Level.RocketTable[bodyA.UserData]);
                    RemoveRocket((RocketController)Level.RocketTable[bodyA.UserData]);
                }
                if (tagB == "Rocket")
                {
                    MakeMissileExplosion((RocketController)Level.RocketTable[bodyB.UserData]);
                    RemoveRocket((RocketController)Level.RocketTable[bodyB.UserData]);
                }
                if (tagA == "Laser")
                {
                    MakeLazerSplash((LaserController)Level.LaserTable[bodyA.UserData]);
                    RemoveLaser((LaserController)Level.LaserTable[bodyA.UserData]);
                }
                if (tagB == "Laser")
                {
                    MakeLazerSplash((LaserController)Level.LaserTable[bodyB.UserData]);
                    RemoveLaser((LaserController)Level.LaserTable[bodyB.UserData]);
                }

                // A disabled player, such as one who has reached the door, or an invincible one
                // does not fail the level; either way the contact does not collide.
                if (this.Level.PlayerController.Player.disabled == false && this.Level.PlayerController.Player.isInvincible == false)
                {
                    Failed = true;
                }
                return false;
            }
            else if (tagA == "Ball" && tagB == "Spider" && Level.EnemyTable.ContainsKey(bodyB.UserData))
            {

                // Ball hits spider: the spider is marked to die, and Charge rises only if it was
                // not already dying and no super charge is active. A super-charged ball passes
                // through; otherwise the ball bounces, here by reaching the final return true.
                if (((SpiderController)Level.EnemyTable[bodyB.UserData]).timeToDie == false && Level.PlayerController.Player.SuperChargeCooldown == 0)
                    Level.PlayerController.Player.Charge += 1;
                ((SpiderController)Level.EnemyTable[bodyB.UserData]).timeToDie = true;
                    
                if (Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    return false;
                }
                
            }else if (tagA == "Spider" && tagB == "Ball" && Level.EnemyTable.ContainsKey(bodyA.UserData))
            {
                if (((SpiderController)Level.EnemyTable[bodyA.UserData]).timeToDie == false && Level.PlayerController.Player.SuperChargeCooldown == 0)
                    Level.PlayerController.Player.Charge += 1;
                ((SpiderController)Level.EnemyTable[bodyA.UserData]).timeToDie = true;
                
                if (Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    return false;
                }
                return true;
            }
            else if (tagA == "Ball" && tagB == "Elephant" && Level.EnemyTable.ContainsKey(bodyB.UserData))
            {
                if (((ElephantController)Level.EnemyTable[bodyB.UserData]).timeToDie == false && Level.PlayerController.Player.SuperChargeCooldown == 0)
                    Level.PlayerController.Player.Charge += 1;
                ((ElephantController)Level.EnemyTable[bodyB.UserData]).timeToDie = true;
                if (Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    return false;
                }
            }
            else if (tagA == "Elephant" && tagB == "Ball" && Level.EnemyTable.ContainsKey(bodyA.UserData))
            {
                if (((ElephantController)Level.EnemyTable[bodyA.UserData]).timeToDie == false && Level.PlayerController.Player.SuperChargeCooldown == 0)
                    Level.PlayerController.Player.Charge += 1;
                ((ElephantController)Level.EnemyTable[bodyA.UserData]).timeToDie = true;
                if (Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    return false;
                }
            }
            else if (tagA == "Ball" && tagB == "Rhino" && Level.EnemyTable.ContainsKey(bodyB.UserData))
            {
                // A ball on the deflecting side (rightSide false) shatters the rhino and bounces
                // if super charged, or simply bounces off a rhino that is not shattered. Any other
                // hit, on the open side or on a shattered rhino, kills it, with the usual Charge
                // and pass-through rules. Example: rhino at X 100 with direction 0, ball at 99
                // without super charge, rhino not shattered: it survives and the ball bounces.
                if (!rightSide(((Ball)bodyA.UserData), ((Rhino)bodyB.UserData)) && Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    ((RhinoController)Level.EnemyTable[bodyB.UserData]).shattered = true;
                    if (AU != null) AU.rino_break.Play();
                    return true;
                }
                else if (!rightSide(((Ball)bodyA.UserData), ((Rhino)bodyB.UserData)) && !((RhinoController)Level.EnemyTable[bodyB.UserData]).shattered)
                    return true;
                    
                if (((RhinoController)Level.EnemyTable[bodyB.UserData]).timeToDie == false && Level.PlayerController.Player.SuperChargeCooldown == 0)
                    Level.PlayerController.Player.Charge += 1;
                ((RhinoController)Level.EnemyTable[bodyB.UserData]).timeToDie = true;
                if (Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    return false;
                }
            }
            else if (tagA == "Rhino" && tagB == "Ball" && Level.EnemyTable.ContainsKey(bodyA.UserData))
            {
                // Mirror of the branch above with the two bodies swapped.
                if (!rightSide(((Ball)bodyB.UserData), ((Rhino)bodyA.UserData)) && Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    ((RhinoController)Level.EnemyTable[bodyA.UserData]).shattered = true;
                    if (AU != null) AU.rino_break.Play();
                    return true;
                }
                else if (!rightSide(((Ball)bodyB.UserData), ((Rhino)bodyA.UserData)) && !((RhinoController)Level.EnemyTable[bodyA.UserData]).shattered)
                    return true;
                if (((RhinoController)Level.EnemyTable[bodyA.UserData]).timeToDie == false && Level.PlayerController.Player.SuperChargeCooldown == 0)
                    Level.PlayerController.Player.Charge += 1;
                ((RhinoController)Level.EnemyTable[bodyA.UserData]).timeToDie = true;
                if (Level.PlayerController.Player.SuperChargeCooldown > 0)
                {
                    return false;
                }
            }
            else if (tagA == "Floor"  && tagB == "Floor" ||
                tagA == "Door"  && tagB == "Ball" ||
                tagA == "Ball"  && tagB == "Door" ||
                tagA == "Laser" && tagB == "Spider" ||
                tagB == "Laser" && tagA == "Spider" ||
                tagA == "Laser"  && tagB == "Ball"  ||
                tagB == "Laser"  && tagA == "Ball"  ||
                tagA == "Laser"  && tagB == "Laser" ||
                tagB == "Rocket" && tagA == "Rocket" ||
                tagA == "Elephant" && tagB == "Rocket" ||
                tagB == "Elephant" && tagA == "Rocket" ||
                tagA == "Door" && tagB == "Laser" ||
                tagB == "Door" && tagA == "Laser" ||
                tagA == "Door" && tagB == "Rocket" ||
                tagB == "Door" && tagA == "Rocket" ||
                tagA == "Door" && tagB == "Rhino" ||
                tagB == "Door" && tagA == "Rhino" ||
                tagA == "Rocket" && tagB == "Laser" ||
                tagB == "Rocket" && tagA == "Laser")
            {
                // Pairs that never collide and change no state.
                return false;
            }
            else if ( tagA == "Door"  && tagB == "Player" ||
                      tagB == "Door"  && tagA == "Player")
            {
                // Reaching the door counts only while no ball is in play; with a ball out, the
                // player passes through the door and nothing happens.
                if (Level.BallController == null)
                {
                    // Starts the 50-call success countdown in process, disables and shields the
                    // player, and clears Failed, so a hazard touched during the countdown cannot
                    // fail the level.
                    this.successTimer = 50;
                    if (AU != null) AU.exit.Play();
                    this.MakePlayerTeleport(Level.PlayerController);
                    this.Level.PlayerController.Player.disabled = true;
                    this.playerInput.direction = -1;
                    this.Failed = false;
                    this.Level.PlayerController.Player.isInvincible = true;
                }
                return false;
            }
            else
            {
                // Any pair not listed collides normally.
                return true;
            }

            // Reached by branches that change state but do not return, such as laser and rocket
            // impacts and ball hits on enemies without super charge; those contacts collide.
            return true;
        }

        private void ContactEnded(Contact contact)
        {
            Body bodyA = contact.FixtureA.Body;
            Body bodyB = contact.FixtureB.Body;

            // Like ContactStarted, this casts each body's UserData to ObjectModel, so it too needs
            // one on both bodies.
            String tagA = ((ObjectModel)bodyA.UserData).Tag;
            String tagB = ((ObjectModel)bodyB.UserData).Tag;
        }
    }
}
