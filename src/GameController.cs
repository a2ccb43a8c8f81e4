/*
 * Runs the game's top-level state machine. Each update reads input and toggles pause and mute with
 * a debounce, then handles one mode in priority order: menu start, fade-in transition, end screen,
 * pause menu, or live play. Loading, advancing, dying, resetting and restarting each replace the
 * LevelParser and its wrapping LevelController, so references taken earlier from LP or LC go stale
 * after those events. getLevelControllers flattens the live level into one ordered list of
 * controllers, and per-level tutorial prompts hold back play until they are dismissed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework.Media;

namespace Beck
{
    public class GameController
    {
        /// <summary>
        /// Backdrop index copied from the parser's BackgroundInfo on each level load; the
        /// level-select path sets it directly to 8.
        /// </summary>
        public int background_id;
        
        private LevelParser levelParser;
        private InputController inputController;
        private LevelController levelController;
        private bool isPaused;
        private bool isMuted;
        private bool isGameDeath;

        public bool menuTransition;
        public int transitionTimer;

        public bool startGame;
        public bool menuState;
        public bool endState;
        public bool levelSelect;
        public int tutState;
        private int levelNumber;
        private int pausedTimer;
        private int muteTimer;
        private int deathTimer;
        private int tutTimer;
        private int pauseState; // 0 = paused, 1 = level select, 2 = exit level

        public bool end_lock;
        public int end_timer;

        /// <summary>
        /// One-shot flags: levels 11 and 21 show their tutorial only the first time they are loaded
        /// by this controller, even across resets, because nothing sets these back to true.
        /// </summary>
        private bool tut_11 = true;
        private bool tut_21 = true;

        public bool IsGameDeath
        {
            get { return isGameDeath; }
            set { isGameDeath = value; }
        }

        public LevelParser LP
        {
            get { return levelParser; }
            set { levelParser = value; }
        }

        public InputController IP
        {
            get { return inputController; }
            set { inputController = value; }
        }

        public LevelController LC
        {
            get { return levelController; }
            set { levelController = value;  }
        }

        public int LevelNumber
        {
            get { return levelNumber; }
            set { levelNumber = value; }
        }

        public bool IsPaused
        {
            get { return isPaused; }
            set { isPaused = value; }
        }

        public int PauseState
        {
            get { return pauseState; }
            set { pauseState = value; }
        }

        /// <summary>
        /// Starts on the menu with level 1 already parsed, so LP, LC and background_id are usable
        /// before play begins; the start branch of update parses the chosen level again.
        /// </summary>
        public GameController()
        {
            menuState = true;
            endState = false;
            tutState = 0;
            tutTimer =0;
            menuTransition = false;
            transitionTimer = 0;
            levelNumber = 1;
            inputController = new InputController();
            LP = new LevelParser(levelNumber);
            levelController = new LevelController(LP);
            pausedTimer = 0;
            muteTimer = 0;
            background_id = LP.BackgroundInfo;
            deathTimer = 0;
            end_timer = 0;
            end_lock = true;
        }

        /// <summary>
        /// Returns an empty list on the menu or end screen. Otherwise the order is: terrain, door,
        /// rockets, enemies, lasers, one-shots, the ball if present, the player, the same terrain
        /// again, the player again, then the cursor. Each TerrainController flips its sec flag on
        /// every Draw, so passing over each piece twice alternates it between its two layers.
        /// </summary>
        public List<ObjectController> getLevelControllers()
        {
            List<ObjectController> objControlList = new List<ObjectController>();
            if (endState || menuState) return objControlList;
            // get all terrain
            List<TerrainController> terrainList = new List<TerrainController>();
            foreach (TerrainController tc in levelController.Level.TerrainTable.Values)
            {
                    terrainList.Add(tc);
            }
            // Sorts by X+Y in descending order, because the negation flips CompareTo; a piece at
            // (100,50) with sum 150 comes before one at (20,30) with sum 50.
            terrainList.Sort((t1, t2) => -(t1.Terrain.Position.X + t1.Terrain.Position.Y).CompareTo(t2.Terrain.Position.X + t2.Terrain.Position.Y));
            // the back terrain
            for (int i = 0; i < terrainList.Count; i++)
            {
                TerrainController tc = terrainList[i];
                objControlList.Add(tc);
            }

            objControlList.Add(levelController.Level.DoorController);
            // then the rockets
            foreach(RocketController rc in levelController.Level.RocketTable.Values){
                objControlList.Add(rc);
            }

            // then the enemies 
            foreach (EnemyController ec in levelController.Level.EnemyTable.Values)
            {
                objControlList.Add(ec);
            }

            // then the lasers 
            foreach (LaserController lc in levelController.Level.LaserTable.Values)
            {
                objControlList.Add(lc);
            }

			// then the rays
			foreach (OneShotController oc in levelController.Level.OneShotTable.Values) 
			{
				objControlList.Add(oc);
			}
			// ball and player
            if(levelController.Level.BallController != null)
				objControlList.Add(levelController.Level.BallController);
            objControlList.Add(levelController.Level.PlayerController);
            
            // then the front terrain
            for (int i = 0; i < terrainList.Count; i++)
            {
                TerrainController tc = terrainList[i];
                objControlList.Add(tc);
            }
            objControlList.Add(levelController.Level.PlayerController);
            
            
            objControlList.Add(levelController.Level.CursorController);

            return objControlList;
        }

        public LevelModel getLevel()
        {
            return levelParser.CurrentLevel;
        }

        /// <summary>
        /// Advances the level number and rebuilds the parser and controller; an exception from
        /// LevelParser propagates to update, which switches to the end screen. Levels below 12
        /// start with abilities off and the player's guiLevel cleared. Since levelNumber is at
        /// least 2 here, tutorial 1 is never chosen.
        /// </summary>
        public void nextLevel()
        {
            levelNumber += 1;
            levelParser = new LevelParser(levelNumber);
            levelController = new LevelController(levelParser);
            if (levelNumber < 12)
            {
                levelController.level.EnableAbilities = false;
                levelController.level.PlayerController.guiLevel = false;
            }
            else levelController.level.EnableAbilities = true;
            background_id = levelParser.BackgroundInfo;
            tutState = 0;
            // Tutorial choice by level: 2 shows 2, 3 shows 3, 4 shows 8, 19 shows 4, 14 shows 5
            // and 12 shows 7; any other level keeps 0, meaning no prompt.
            if (levelNumber == 2) tutState = 2;
            if (levelNumber == 3) tutState = 3;
            if (levelNumber == 4) tutState = 8;
            // Sets a 30-update lockout before the prompt can be dismissed; it counts down only in
            // the play branch of update.
            tutTimer = 30;
            if (levelNumber == 19) tutState = 4;
            if (levelNumber == 14) tutState = 5;
            if (levelNumber == 12) tutState = 7;
            if (levelNumber == 11 && tut_11)
            {
                tutState = 11;
                tut_11 = false;
            }
            if (levelNumber == 21 && tut_21)
            {
                tutState = 21;
                tut_21 = false;
            }

        }

        public void update(GameTime gameTime, GameCanvas gc)
        {
            inputController.ReadInput();
            // ^ binds tighter than &&, so this is (isPaused XOR pause pressed) AND not on the
            // menu; being on the menu forces isPaused false. It runs only while the debounce timer
            // is 0.
            if (pausedTimer == 0) isPaused = isPaused ^ inputController.paused && !menuState;
            // Arms a 40-update debounce: set to 40 and decremented to 39 in the same call, it
            // reaches 0 after 39 more updates, so a held pause key toggles at most once every 40
            // updates.
            if (pausedTimer == 0 && inputController.paused) pausedTimer = 40;
            pausedTimer -= 1;
            if (pausedTimer < 0) pausedTimer = 0;

            // Mute uses the same XOR toggle and 40-update debounce, and the result is pushed to
            // MediaPlayer on every update.
            if (muteTimer == 0) isMuted ^= inputController.isMuted;
            MediaPlayer.IsMuted = isMuted;
            if (muteTimer == 0 && inputController.isMuted) muteTimer = 40;
            muteTimer -= 1;
            if (muteTimer < 0) muteTimer = 0;
            
            
            if (menuState)
            {
                // startGame is set outside this method. When it is seen, the current levelNumber
                // is loaded with the same ability and tutorial setup as nextLevel, plus tutorial 1
                // for level 1.
                if (startGame)
                {
                    menuState = false;
                    menuTransition = true;
                    // The fade counts down by two per update, so from 255 it ends after 128
                    // updates: it is 1 after 127 updates, then -1.
                    transitionTimer = 255;
                    levelParser = new LevelParser(levelNumber);
                    levelController = new LevelController(levelParser);
                    background_id = levelParser.BackgroundInfo;
                    if (levelNumber < 12)
                    {
                        levelController.level.EnableAbilities = false;
                        levelController.level.PlayerController.guiLevel = false;
                    }
                    else levelController.level.EnableAbilities = true;
                    if (levelNumber == 1) tutState = 1;
                    if (levelNumber == 2) tutState = 2;
                    if (levelNumber == 3) tutState = 3;
                    if (levelNumber == 4) tutState = 8;
                    tutTimer = 30;
                    if (levelNumber == 19) tutState = 4;
                    if (levelNumber == 14) tutState = 5;
                    if (levelNumber == 12) tutState = 7;
                    if (levelNumber == 11 && tut_11)
                    {
                        tutState = 11;
                        tut_11 = false;
                    }
                    if (levelNumber == 21 && tut_21)
                    {
                        tutState = 21;
                        tut_21 = false;
                    }
                }

            }
            else if (menuTransition)
            {
                transitionTimer -= 1;
                transitionTimer -= 1;
                if (!(transitionTimer > 0))
                {
                    menuTransition = false;
                }
            }
            else if (endState)
            {
                // Enter restarts from level 1, with its tutorial prompt and no battery.
                if (inputController.enter)
                {
                    startGame = false;
                    endState = false;
                    levelNumber = 1;
                    levelParser = new LevelParser(levelNumber);
                    levelController = new LevelController(levelParser);
                    background_id = levelParser.BackgroundInfo;
                    levelController.level.PlayerController.guiLevel = false;
                    tutState = 1;
                    tutTimer = 30;
                }
            }
            else if (isPaused)
            {  
                // hitDown and hitUp are cleared after use, so one press moves the selection by
                // exactly one step. Down is checked first, so if both are set only down applies.
                if (inputController.hitDown)
                {
                    pauseState += 1;
                    inputController.hitDown = false;
                }
                else if (inputController.hitUp) {
                    pauseState -= 1;
                    inputController.hitUp = false;
                }

                // Clamps the selection to the three entries 0 to 2.
                if (pauseState < 0) {
                    pauseState = 0;
                }
                else if (pauseState > 2) {
                    pauseState = 2;
                }

                if (inputController.enter && pauseState == 0) {
                    isPaused = false;
                    inputController.enter = false;
                }
                if (inputController.enter && pauseState == 1)
                {
                    // Returns to the menu with levelSelect set. levelNumber, LP and LC are left as
                    // they are until startGame reloads the level.
                    isPaused = false;
                    inputController.enter = false;
                    startGame = false;
                    menuState = true;
                    levelSelect= true;
                    endState = false;
                    tutState = 0;
                    tutTimer = 0;
                    menuTransition = false;
                    transitionTimer = 0;
                    background_id = 8;


                }
                if (inputController.enter && pauseState == 2)
                {
                    // Full reset to the constructor's state: level 1 is reparsed, a fresh
                    // InputController discards any pending input flags, and the timers are zeroed.
                    startGame = false;
                    inputController.enter = false;
                    isPaused = false;
                    menuState = true;
                    endState = false;
                    tutState = 0;
                    tutTimer = 0;
                    menuTransition = false;
                    transitionTimer = 0;
                    levelNumber = 1;
                    inputController = new InputController();
                    LP = new LevelParser(levelNumber);
                    levelController = new LevelController(LP);
                    pausedTimer = 0;
                    muteTimer = 0;
                    background_id = LP.BackgroundInfo;
                    deathTimer = 0;

                }
            }
            else
            {
                // The tutorial lockout counts down only while playing and is clamped at 0.
                tutTimer -= 1;
                if (tutTimer < 0) tutTimer = 0;
                // Success or a skip request advances one level. Any exception from nextLevel
                // switches to the end screen. isNext is cleared either way, so a skip fires once.
                if (levelController.Succeeded || inputController.isNext)
                {
                    try
                    {
                        nextLevel();
                        inputController.isNext = false;
                    }
                    catch
                    {
                        endState = true;
                        inputController.isNext = false;
                    }
                }
                else if (tutState != 0)
                {
                    if (inputController.advance && tutTimer == 0)
                    {
                        tutState = 0;
                    }
                }
                else
                {
                    // Marks the player dead, hands the death to LevelController, and clears Failed
                    // so this runs once. deathTimer starts at 1 and is bumped again below in the
                    // same update, reaching 2; after 29 more updates it passes 30 and a reset is
                    // requested.
                    if (levelController.Failed && levelController.successTimer < 0)
                    {
                        deathTimer += 1;
                        levelController.Level.PlayerController.Player.isDead = true;
                        levelController.MakePlayerDeath(levelController.Level.PlayerController);
                        levelController.Failed = false;
                    }
                    if (deathTimer > 0)
                    {
                        deathTimer += 1;
                    }
                    if(deathTimer > 30)
                    {
                        inputController.isReset = true;
                        deathTimer = 0;
                    }
                    // A reset, whether from the death timer or from input, reloads the same level
                    // number with a fresh InputController, dropping other pending input. Tutorials
                    // are reissued, except the one-shot prompts for 11 and 21.
                    if (inputController.isReset)
                    {
                        levelParser = new LevelParser(levelNumber);
                        levelController = new LevelController(levelParser);
                        background_id = levelParser.BackgroundInfo;
                        inputController = new InputController();
                        inputController.isReset = false;
                        if (levelNumber < 12)
                        {
                            levelController.level.EnableAbilities = false;
                            levelController.level.PlayerController.guiLevel = false;
                        }
                        else levelController.level.EnableAbilities = true;
                        if (levelNumber == 1) tutState = 1;
                        if (levelNumber == 2) tutState = 2;
                        if (levelNumber == 3) tutState = 3;
                        if (levelNumber == 4) tutState = 8;
                        tutTimer = 30;
                        if (levelNumber == 19) tutState = 4;
                        if (levelNumber == 14) tutState = 5;
                        if (levelNumber == 12) tutState = 7;
                        if (levelNumber == 11 && tut_11)
                        {
                            tutState = 11;
                            tut_11 = false;
                        }
                        if (levelNumber == 21 && tut_21)
                        {
                            tutState = 21;
                            tut_21 = false;
                        }
                    }
                    // Steps the level with the frame time in seconds; a 16.67 ms frame gives about
                    // 0.0167. This also runs in the update that performed a reset, on the freshly
                    // built level.
                    levelController.process((float)gameTime.ElapsedGameTime.TotalMilliseconds * .001f);

                }
                
            }
        }
    }
}
