using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Beck
{
    /// <summary>
    /// The game's window. Owns the GameController, the GameCanvas and the AudioCanvas, reads the
    /// main menu's input (which nothing else reads) and draws by GameController's state. The
    /// window is the world's size, 1280 x 740, so mouse pixels are world pixels.
    /// </summary>
    public class Game1 : Game
    {
        private GraphicsDeviceManager graphics;
        private GameController gameController;
        private GameCanvas canvas;
        private AudioCanvas audio;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 740;
            IsMouseVisible = true;
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            gameController = new GameController();
            canvas = new GameCanvas();
            audio = new AudioCanvas();
            base.Initialize();
        }

        protected override void LoadContent()
        {
            canvas.LoadContent(Content, GraphicsDevice);
            audio.LoadContent(Content);
        }

        protected override void Update(GameTime gameTime)
        {
            gameController.update(gameTime, canvas);
            // GameController replaces its LevelController and its InputController, so both are
            // read afresh on every update.
            gameController.LC.AU = audio;
            InputController ip = gameController.IP;
            if (gameController.menuState)
            {
                if (!gameController.levelSelect)
                {
                    if (ip.enter || GameCanvas.StartButton.Contains(ip.clickMousePos))
                    {
                        gameController.startGame = true;
                    }
                    else if (GameCanvas.LevelSelectButton.Contains(ip.clickMousePos))
                    {
                        gameController.levelSelect = true;
                    }
                }
                else
                {
                    for (int n = 1; n <= 21; n++)
                    {
                        if (GameCanvas.LevelTile(n).Contains(ip.clickMousePos))
                        {
                            gameController.LevelNumber = n;
                            gameController.levelSelect = false;
                            gameController.startGame = true;
                        }
                    }
                }
            }
            // GameController has already acted on this update's enter (pause menu, end screen) and
            // nothing reads the click outside the menu, so both are cleared on every update: a
            // press or click left over from play must not act on a menu later.
            ip.enter = false;
            ip.clickMousePos = new Vector2(-100, -100);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            if (gameController.menuState)
            {
                canvas.BeginScreen();
                if (!gameController.levelSelect)
                {
                    canvas.DrawMenu();
                }
                else
                {
                    canvas.DrawBackground(8);
                    canvas.DrawLevelSelect();
                }
                canvas.End();
            }
            else if (gameController.endState)
            {
                canvas.BeginScreen();
                canvas.DrawEndScreen();
                canvas.End();
            }
            else
            {
                canvas.BeginLevel();
                canvas.DrawBackground(gameController.background_id);
                // The list holds each terrain and the player twice on purpose (back and front
                // layer, player and battery), so it is drawn as it is.
                foreach (ObjectController oc in gameController.getLevelControllers())
                {
                    oc.Draw(canvas);
                }
                if (gameController.tutState != 0) canvas.DrawTutorial(gameController.tutState);
                if (gameController.IsPaused) canvas.DrawPauseMenu(gameController.PauseState);
                canvas.DrawTint();
                if (gameController.menuTransition) canvas.DrawFade(gameController.transitionTimer);
                canvas.End();
            }
            base.Draw(gameTime);
        }
    }
}
