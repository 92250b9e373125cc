/*
 * Runs the game loop around the scene engine. The constructor sizes the back buffer, and
 * Initialize wires up the engine's shared managers and queues the Title scene. Each Update reads
 * the input, then empties the unload queue, then builds every queued scene code through
 * SceneFactory and hands each new scene to its players before processing everything. Draw clears
 * the screen, draws the scenes, and lays the debug overlay on top.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MRPG.HighScore;
using MRPG.Input;
using MRPG.Screens;
#endregion

namespace MRPG
{
    /// <summary>
    /// The game: starts the MRPG engine, loads and unloads the queued scenes and runs them every frame
    /// </summary>
    public class JemboreeGame : Game
    {
        #region Fields
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        #endregion

        /// <summary>
        /// Sets up the graphics at the size of the primary display
        /// </summary>
        public JemboreeGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = GameProperties.ScreenWidth;
            graphics.PreferredBackBufferHeight = GameProperties.ScreenHeight;
            Content.RootDirectory = "Content";
            Window.Title = GameProperties.GameName;
        }

        /// <summary>
        /// Starts the engine and queues the title scene
        /// </summary>
        protected override void Initialize()
        {
            // In XNA, base.Initialize also calls LoadContent, so spriteBatch exists once this
            // returns.
            base.Initialize();

            GameProperties.SetGraphicsDeviceReference(GraphicsDevice);
            GameManager.GameReference = this;
            GameManager.DebugReference = new Debug(Services, this);
            PlayerManager.InitializePlayers();
            AudioManager.InitializeAudioEngine("Content\\Audio\\Jemboree.xgs", "Content\\Audio\\SoundEffects.xwb", "Content\\Audio\\SoundEffects.xsb", "Content\\Audio\\Music.xwb", "Content\\Audio\\Music.xsb");
            // Two score types are registered, one for each title image the high scores screen
            // lists.
            LocalHighScore.AddHighScoreType();
            LocalHighScore.AddHighScoreType();
            LocalHighScore.SetHighScoreParameters(1);

            if (!GamePad.GetState(PlayerIndex.One).IsConnected)
            {
                Components.Add(new KeyboardGamePad(this));
            }

            GameManager.ScenesToLoad.Add(new SceneToLoad("Title"));
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        /// <summary>
        /// Reads the input, unloads and loads the queued scenes, then processes every scene and the audio
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            InputManager.Update();
            GameManager.DebugReference.Update(gameTime);

            // Unloading runs before loading. A scene that queues its own replacement is therefore
            // gone before the new one is built.
            foreach (Scene scene in GameManager.ScenesToUnload)
            {
                scene.DeleteObjects();
                GameManager.Scenes.Remove(scene);
                foreach (Player player in PlayerManager.Players)
                {
                    player.ActiveScenes.Remove(scene);
                    player.InactiveScenes.Remove(scene);
                }
            }
            // The queues are cleared only after their loops finish, because changing a List while
            // it is being enumerated throws.
            GameManager.ScenesToUnload.Clear();

            foreach (SceneToLoad sceneToLoad in GameManager.ScenesToLoad)
            {
                Scene scene = SceneFactory.CreateScene(sceneToLoad.SceneCode);
                // An unknown code is logged and skipped, and the rest of the queue still loads. A
                // malformed level file instead throws InvalidDataException from LevelLoader
                // through this Update.
                if (scene == null)
                {
                    Console.Error.WriteLine("No scene has the code \"" + sceneToLoad.SceneCode + "\"");
                    continue;
                }
                // A new scene becomes active only through its players, so one with no associated
                // players is built but not attached here.
                foreach (Player player in sceneToLoad.AssociatedPlayers)
                {
                    player.AddActiveScene(scene);
                }
            }
            GameManager.ScenesToLoad.Clear();

            GameManager.Process(gameTime);
            AudioManager.Process();
        }

        /// <summary>
        /// Draws every scene, then the debug information while it is shown
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            GameManager.Draw(gameTime, spriteBatch);

            if (GameManager.DebugReference.DisplayDebugInformation)
            {
                GraphicsDevice.Viewport = new Viewport(0, 0, GameProperties.ScreenWidth, GameProperties.ScreenHeight);
                // The scale maps design coordinates onto the real screen. For example, a design
                // width of 1920 drawn on a 1280-wide screen gives an x scale of 1280/1920 ≈ 0.667.
                spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Matrix.CreateScale((float)GameProperties.ScreenWidth / GameProperties.DesignScreenWidth, (float)GameProperties.ScreenHeight / GameProperties.DesignScreenHeight, 1f));
                GameManager.DebugReference.Display(gameTime, spriteBatch);
                spriteBatch.End();
            }

            base.Draw(gameTime);
        }
    }
}
