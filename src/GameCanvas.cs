using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Beck
{
    /// <summary>
    /// Draws everything: the screens (menu, level select, end, pause, tutorial prompts, fade) and
    /// the sprites that the ObjectControllers draw through it. Sprite sheets are cut by source
    /// rectangles of a fixed frame size per sheet from the frame and row numbers the callers pass,
    /// and drawn centred on the body's position (origin = half the frame).
    /// </summary>
    public class GameCanvas
    {
        /// <summary>
        /// The menu's buttons; Game1's hit tests and DrawMenu both use these.
        /// </summary>
        public static readonly Rectangle StartButton = new Rectangle(490, 300, 300, 80);
        public static readonly Rectangle LevelSelectButton = new Rectangle(490, 420, 300, 80);

        private const int ScreenWidth = 1280;
        private const int ScreenHeight = 740;

        private SpriteBatch spriteBatch;
        private Camera camera;
        private Texture2D[] backgrounds;
        private Texture2D menu, endScreen, pausePanel, buttonStart, buttonLevels, levelTile;
        private Texture2D pauseResume, pauseLevels, pauseExit, pauseMarker, pixel;
        private Texture2D tut1, tut2, tut3, tut4, tut5, tut7, tut8, tut11, tut21;
        private Texture2D player, playerNoBall, battery, ball, ballSuper, door, crosshair;
        private Texture2D terrainBack, terrainFront, spider, spiderDeath, elephantHead, elephantTrunk;
        private Texture2D rhino, laser, rocket, dust, missileExplosion, lazerSplash;
        private Texture2D playerTele, teleportBall, teleportPlayer;

        private Vector2 lastPlayerPos;      // Where DrawPlayer/DrawPlayerNoBall last drew the player
        private int tintTimer;              // Frames of the startTint flash left
        private int tintLength;             // Frames the flash started with

        /// <summary>
        /// The rectangle of level n's tile (n = 1 to 21) on the level-select screen: 7 columns, 3 rows.
        /// Game1's hit tests and DrawLevelSelect both use it.
        /// </summary>
        public static Rectangle LevelTile(int n)
        {
            int col = (n - 1) % 7;
            int row = (n - 1) / 7;
            return new Rectangle(170 + col * 140, 170 + row * 150, 100, 100);
        }

        /// <summary>
        /// Makes the SpriteBatch and the camera and loads every texture.
        /// </summary>
        public void LoadContent(ContentManager content, GraphicsDevice device)
        {
            spriteBatch = new SpriteBatch(device);
            camera = new Camera(device.Viewport, new Vector2(ScreenWidth, ScreenHeight));
            camera.target = new Vector2(ScreenWidth / 2, ScreenHeight / 2);
            backgrounds = new Texture2D[9];
            for (int i = 0; i < backgrounds.Length; i++)
            {
                backgrounds[i] = content.Load<Texture2D>("background" + i);
            }
            menu = content.Load<Texture2D>("menu");
            endScreen = content.Load<Texture2D>("end_screen");
            pausePanel = content.Load<Texture2D>("pause_panel");
            buttonStart = content.Load<Texture2D>("button_start");
            buttonLevels = content.Load<Texture2D>("button_levels");
            levelTile = content.Load<Texture2D>("level_tile");
            pauseResume = content.Load<Texture2D>("pause_resume");
            pauseLevels = content.Load<Texture2D>("pause_levels");
            pauseExit = content.Load<Texture2D>("pause_exit");
            pauseMarker = content.Load<Texture2D>("pause_marker");
            pixel = content.Load<Texture2D>("pixel");
            tut1 = content.Load<Texture2D>("tut1");
            tut2 = content.Load<Texture2D>("tut2");
            tut3 = content.Load<Texture2D>("tut3");
            tut4 = content.Load<Texture2D>("tut4");
            tut5 = content.Load<Texture2D>("tut5");
            tut7 = content.Load<Texture2D>("tut7");
            tut8 = content.Load<Texture2D>("tut8");
            tut11 = content.Load<Texture2D>("tut11");
            tut21 = content.Load<Texture2D>("tut21");
            player = content.Load<Texture2D>("player");
            playerNoBall = content.Load<Texture2D>("player_noball");
            battery = content.Load<Texture2D>("battery");
            ball = content.Load<Texture2D>("ball");
            ballSuper = content.Load<Texture2D>("ball_super");
            door = content.Load<Texture2D>("door");
            crosshair = content.Load<Texture2D>("crosshair");
            terrainBack = content.Load<Texture2D>("terrain_back");
            terrainFront = content.Load<Texture2D>("terrain_front");
            spider = content.Load<Texture2D>("spider");
            spiderDeath = content.Load<Texture2D>("spider_death");
            elephantHead = content.Load<Texture2D>("elephant_head");
            elephantTrunk = content.Load<Texture2D>("elephant_trunk");
            rhino = content.Load<Texture2D>("rhino");
            laser = content.Load<Texture2D>("laser");
            rocket = content.Load<Texture2D>("rocket");
            dust = content.Load<Texture2D>("dust");
            missileExplosion = content.Load<Texture2D>("missile_explosion");
            lazerSplash = content.Load<Texture2D>("lazer_splash");
            playerTele = content.Load<Texture2D>("player_tele");
            teleportBall = content.Load<Texture2D>("teleport_ball");
            teleportPlayer = content.Load<Texture2D>("teleport_player");
        }

        /// <summary>
        /// Begins a screen pass (menu, level select, end screen) in window pixels.
        /// </summary>
        public void BeginScreen()
        {
            spriteBatch.Begin(samplerState: SamplerState.PointClamp);
        }

        /// <summary>
        /// Begins the level pass through the camera, which targets the world's centre.
        /// </summary>
        public void BeginLevel()
        {
            camera.Update();
            spriteBatch.Begin(samplerState: SamplerState.PointClamp, transformMatrix: camera.transform);
        }

        /// <summary>
        /// Ends the pass begun by BeginScreen or BeginLevel.
        /// </summary>
        public void End()
        {
            spriteBatch.End();
        }

        /// <summary>
        /// Draws one frame of a sheet centred on pos (or around origin when given), mirrored by
        /// facing (1 = right, as drawn; 0 = left, flipped) and turned by rotation.
        /// </summary>
        private void DrawFrame(Texture2D tex, Vector2 pos, Color c, int frameX, int frameY, int w, int h, float rotation, int facing)
        {
            DrawFrame(tex, pos, c, frameX, frameY, w, h, rotation, facing, new Vector2(w / 2f, h / 2f));
        }

        private void DrawFrame(Texture2D tex, Vector2 pos, Color c, int frameX, int frameY, int w, int h, float rotation, int facing, Vector2 origin)
        {
            Rectangle source = new Rectangle(frameX * w, frameY * h, w, h);
            SpriteEffects effects = facing == 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            spriteBatch.Draw(tex, pos, source, c, rotation, origin, 1.0f, effects, 0.0f);
        }

        /// <summary>
        /// Fills a rectangle with a texture stretched over it.
        /// </summary>
        private void Fill(Texture2D tex, Rectangle rect, Color c)
        {
            spriteBatch.Draw(tex, rect, c);
        }

        /// <summary>
        /// The angle that turns a sprite drawn pointing up towards v.
        /// </summary>
        private static float Heading(Vector2 v)
        {
            return (float)Math.Atan2(v.X, -v.Y);
        }

        /// <summary>
        /// Draws background id (0 to 8) over the whole screen.
        /// </summary>
        public void DrawBackground(int id)
        {
            Fill(backgrounds[MathHelper.Clamp(id, 0, backgrounds.Length - 1)], new Rectangle(0, 0, ScreenWidth, ScreenHeight), Color.White);
        }

        /// <summary>
        /// Draws the main menu with its start and level-select buttons.
        /// </summary>
        public void DrawMenu()
        {
            Fill(menu, new Rectangle(0, 0, ScreenWidth, ScreenHeight), Color.White);
            Fill(buttonStart, StartButton, Color.White);
            Fill(buttonLevels, LevelSelectButton, Color.White);
        }

        /// <summary>
        /// Draws the 21 level tiles (the background is drawn first by the caller).
        /// </summary>
        public void DrawLevelSelect()
        {
            for (int n = 1; n <= 21; n++)
            {
                Fill(levelTile, LevelTile(n), Color.White);
            }
        }

        /// <summary>
        /// Draws the end screen shown after the last level.
        /// </summary>
        public void DrawEndScreen()
        {
            Fill(endScreen, new Rectangle(0, 0, ScreenWidth, ScreenHeight), Color.White);
        }

        /// <summary>
        /// Draws the pause menu's three entries (resume, level select, exit) with a marker left of
        /// the selected one.
        /// </summary>
        public void DrawPauseMenu(int selected)
        {
            Fill(pausePanel, new Rectangle(440, 180, 400, 380), Color.White);
            Texture2D[] entries = new Texture2D[] { pauseResume, pauseLevels, pauseExit };
            for (int i = 0; i < entries.Length; i++)
            {
                Fill(entries[i], new Rectangle(520, 230 + i * 100, 280, 70), Color.White);
            }
            Fill(pauseMarker, new Rectangle(470, 250 + selected * 100, 30, 30), Color.White);
        }

        /// <summary>
        /// Draws the prompt of tutState at the top of the screen; other states draw nothing.
        /// </summary>
        public void DrawTutorial(int tutState)
        {
            Texture2D tex = null;
            if (tutState == 1) tex = tut1;
            if (tutState == 2) tex = tut2;
            if (tutState == 3) tex = tut3;
            if (tutState == 4) tex = tut4;
            if (tutState == 5) tex = tut5;
            if (tutState == 7) tex = tut7;
            if (tutState == 8) tex = tut8;
            if (tutState == 11) tex = tut11;
            if (tutState == 21) tex = tut21;
            if (tex != null) Fill(tex, new Rectangle(390, 60, 500, 120), Color.White);
        }

        /// <summary>
        /// Draws a black layer of the given alpha (0 to 255) over the screen.
        /// </summary>
        public void DrawFade(int alpha)
        {
            Fill(pixel, new Rectangle(0, 0, ScreenWidth, ScreenHeight), Color.Black * (MathHelper.Clamp(alpha, 0, 255) / 255f));
        }

        /// <summary>
        /// Starts a full-screen white flash that fades out over the given number of frames.
        /// </summary>
        public void startTint(int frames)
        {
            tintTimer = frames;
            tintLength = frames;
        }

        /// <summary>
        /// Draws the startTint flash, if any, and counts it down one frame.
        /// </summary>
        public void DrawTint()
        {
            if (tintTimer <= 0) return;
            Fill(pixel, new Rectangle(0, 0, ScreenWidth, ScreenHeight), Color.White * ((float)tintTimer / tintLength));
            tintTimer--;
        }

        /// <summary>
        /// Draws the player holding the ball; alpha rises with time_in up to 255.
        /// </summary>
        public void DrawPlayer(Vector2 pos, Color c, int frameX, int numFrames, int frameY, int leftRight, int time_in)
        {
            lastPlayerPos = pos;
            DrawFrame(player, pos, c * (Math.Min(time_in, 255) / 255f), frameX, frameY, 32, 72, 0.0f, leftRight);
        }

        /// <summary>
        /// Draws the player without the ball; alpha rises with time_in up to 255.
        /// </summary>
        public void DrawPlayerNoBall(Vector2 pos, Color c, int frameX, int numFrames, int frameY, int leftRight, int time_in)
        {
            lastPlayerPos = pos;
            DrawFrame(playerNoBall, pos, c * (Math.Min(time_in, 255) / 255f), frameX, frameY, 32, 72, 0.0f, leftRight);
        }

        /// <summary>
        /// Draws the charge (0 to 6) as six cells in the top-left corner, charge of them lit.
        /// </summary>
        public void DrawBattery(Color c, int charge)
        {
            for (int i = 0; i < 6; i++)
            {
                Fill(battery, new Rectangle(20 + i * 16, 20, 12, 20), i < charge ? c : c * 0.25f);
            }
        }

        /// <summary>
        /// pos is the ball's top-left corner (its centre minus (4, 4)).
        /// </summary>
        public void DrawBall(Vector2 pos, Color c, Vector2 velocity, int frameY, bool superCharge)
        {
            DrawFrame(superCharge ? ballSuper : ball, pos, c, 0, frameY, 8, 8, 0.0f, 1, Vector2.Zero);
        }

        /// <summary>
        /// Draws the door, as big as its body.
        /// </summary>
        public void DrawDoor(Vector2 pos, Color c, int frameX)
        {
            DrawFrame(door, pos, c, frameX, 0, 10, 20, 0.0f, 1);
        }

        /// <summary>
        /// Draws the crosshair at the cursor.
        /// </summary>
        public void DrawCrosshairs(Vector2 pos, Color c)
        {
            DrawFrame(crosshair, pos, c, 0, 0, 16, 16, 0.0f, 1);
        }

        /// <summary>
        /// Draws a terrain tile 2w by 2h centred on pos: the back layer when sec is false, the
        /// (translucent) front layer when true.
        /// </summary>
        public void DrawTerrain(Vector2 pos, int w, int h, Color c, bool sec)
        {
            Fill(sec ? terrainFront : terrainBack, new Rectangle((int)pos.X - w, (int)pos.Y - h, 2 * w, 2 * h), c);
        }

        /// <summary>
        /// orientation 0 to 3 (floor, left wall, ceiling, right wall) turns the spider a quarter
        /// turn each.
        /// </summary>
        public void DrawSpider(Vector2 pos, Color c, int frameX, int numFrames, int frameY, int orientation)
        {
            DrawFrame(spider, pos, c, frameX, frameY, 24, 24, orientation * MathHelper.PiOver2, 1);
        }

        /// <summary>
        /// Draws a frame of a spider's death, turned like the spider, mirrored by direction.
        /// </summary>
        public void DrawSpiderDeath(Vector2 pos, Color c, int frameX, int orientation, int direction)
        {
            DrawFrame(spiderDeath, pos, c, frameX, 0, 24, 24, orientation * MathHelper.PiOver2, direction);
        }

        /// <summary>
        /// Draws the elephant's head, turned a quarter turn counterclockwise per ele_type.
        /// </summary>
        public void DrawElephantHead(Vector2 pos, Color c, int frameX, int numFrames, int frameY, int ele_type)
        {
            DrawFrame(elephantHead, pos, c, frameX, frameY, 40, 32, -MathHelper.PiOver2 * ele_type, 1);
        }

        /// <summary>
        /// The trunk turns about its base, which sits at the elephant's centre; rotation 0 points up.
        /// </summary>
        public void DrawElephantTrunk(Vector2 pos, Color c, int frameX, int numFrames, int frameY, float rotation)
        {
            DrawFrame(elephantTrunk, pos, c, frameX, frameY, 12, 30, rotation, 1, new Vector2(6, 30));
        }

        /// <summary>
        /// Rows 0 to 5 are the living rhino, rows 6 and 7 its death.
        /// </summary>
        public void DrawRhino(Vector2 pos, Color c, int frameX, int numFrames, int frameY)
        {
            DrawFrame(rhino, pos, c, frameX, frameY, 40, 40, 0.0f, 1);
        }

        /// <summary>
        /// Draws a laser bolt turned along its direction.
        /// </summary>
        public void DrawLaser(Vector2 pos, Color c, Vector2 direction)
        {
            DrawFrame(laser, pos, c, 0, 0, 4, 14, Heading(direction), 1);
        }

        /// <summary>
        /// Draws a rocket turned along its velocity.
        /// </summary>
        public void DrawRocket(Vector2 pos, Color c, Vector2 velocity, int frameX)
        {
            DrawFrame(rocket, pos, c, frameX, 0, 8, 12, Heading(velocity), 1);
        }

        /// <summary>
        /// Draws a dust cloud, mirrored by direction.
        /// </summary>
        public void DrawDust(Vector2 pos, Color c, int frameX, int direction)
        {
            DrawFrame(dust, pos, c, frameX, 0, 32, 16, 0.0f, direction);
        }

        /// <summary>
        /// Draws a frame of a rocket's explosion.
        /// </summary>
        public void DrawMissileExplosion(Vector2 pos, Color c, int frameX, float rotation)
        {
            DrawFrame(missileExplosion, pos, c, frameX, 0, 48, 48, rotation, 1);
        }

        /// <summary>
        /// Draws a frame of a laser's splash.
        /// </summary>
        public void DrawLazerSplash(Vector2 pos, Color c, int frameX, float rotation)
        {
            DrawFrame(lazerSplash, pos, c, frameX, 0, 24, 24, rotation, 1);
        }

        /// <summary>
        /// Draws a frame of the player's teleport flash, mirrored by direction.
        /// </summary>
        public void DrawPlayerTele(Vector2 pos, Color c, int frameX, int direction)
        {
            DrawFrame(playerTele, pos, c, frameX, 0, 40, 72, 0.0f, direction);
        }

        /// <summary>
        /// Draws a frame of the ball's teleport effect.
        /// </summary>
        public void DrawTelportBall(Vector2 pos, Color c, int frameX)
        {
            DrawFrame(teleportBall, pos, c, frameX, 0, 24, 24, 0.0f, 1);
        }

        /// <summary>
        /// Drawn at the player's last drawn position, since the caller gives none.
        /// </summary>
        public void DrawTelportPlayer(Color c, int frameX)
        {
            DrawFrame(teleportPlayer, lastPlayerPos, c, frameX, 0, 40, 72, 0.0f, 1);
        }
    }
}
