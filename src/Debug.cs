/*
 * Draws a debug overlay showing update calls per second, frames per second and, when enabled, the
 * entries of the keyboard and four gamepad state lists held by Input.InputManager. Update reads
 * the toggle keys and measures the update rate, while Display draws either the backdrop panel or
 * the title-safe texture, measures the frame rate and writes the text. The two rates are counted
 * in separate methods: Update must be called once per game update and Display once per drawn
 * frame. The three display flags start false and change only through the toggle methods. Display
 * draws into a SpriteBatch the caller has already begun.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace MRPG
{
    public class Debug
    {
        #region Fields

        // Debug Font Stuff
        private ContentManager ContentDebug;
        private SpriteFont debugFont;
        private Texture2D backdrop;
        /// <summary>
        /// Size of the dark panel behind the text; Display reassigns it on every call, 96 pixels
        /// tall, or 160 when button information is shown.
        /// </summary>
        private Rectangle debugAreaSize;
        private Texture2D titleSafe;
        private Game gameRef;

        /// <summary>
        /// Master switch: while false, Update ignores Tab and LeftShift and does not count update
        /// calls.
        /// </summary>
        private bool displayDebugInformation;

        private bool displayButtonPressInformation;

        private bool displayTitleSafeArea;
        
        //Frames Per Second Calculation and Update Calls Per Second Calculation
        private float fps;
        private float timeSinceLastUpdate;
        /// <summary>
        /// Length in seconds of each measuring window, shared by the frame rate and update rate
        /// calculations.
        /// </summary>
        private float updateInterval = 1f;
        /// <summary>
        /// Frames counted by Display since the last frame rate window closed.
        /// </summary>
        private float frameCount;


        /// <summary>
        /// Last computed update calls per second; it keeps its old value while the overlay is
        /// hidden, because Update counts only when debug information is on.
        /// </summary>
        private float ups;
        private float uTimeSinceLastUpdate;

        private float updateCount;

        #endregion Fields

        #region Accessors

        public bool DisplayDebugInformation
        {
            get { return displayDebugInformation; }
        }

        #endregion Accessors

        #region Constructors

        /// <summary>
        /// Loads all three debug assets immediately through its own content manager rooted at
        /// Content, so those files must exist when the object is built.
        /// </summary>
        public Debug(IServiceProvider service, Game reference)
        {
            gameRef = reference;
            ContentDebug = new ContentManager(service, "Content");
            debugFont = ContentDebug.Load<SpriteFont>("Debug\\\\fontDebug");
            backdrop = ContentDebug.Load<Texture2D>("Debug\\\\blank");
            titleSafe = ContentDebug.Load<Texture2D>("Debug\\\\titleSafe");
            // Starting panel size is the design width by 60 pixels; Display replaces it before it
            // is ever drawn.
            debugAreaSize = new Rectangle(0, 0, GameProperties.DesignScreenWidth, 60);
            if (displayButtonPressInformation == true)
            {
                debugAreaSize = new Rectangle(0, 0, GameProperties.DesignScreenWidth, 128);
            }
        }   //  End of the Debug Constructor

        #endregion Constructors

        #region Methods

        public void ToggleDebugInformation()
        {
            displayDebugInformation = !displayDebugInformation;
        }   //  End of the ToggleDebugInformation

        public void ToggleButtonDisplay()
        {
            displayButtonPressInformation = !displayButtonPressInformation;
        }   //  End of the ToggleButtonDisplay

        public void ToggleTitleSafeDisplay()
        {
            displayTitleSafeArea = !displayTitleSafeArea;
        }
        /// <summary>
        /// Tilde toggles the overlay whenever the input manager reports it pressed; Tab toggles the
        /// button lists and LeftShift toggles the title-safe view only while the overlay is on.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (Input.InputManager.KeyPressed(Keys.OemTilde))
            {
                ToggleDebugInformation();
            }
            if (displayDebugInformation == true)
            {
                if (Input.InputManager.KeyPressed(Keys.Tab))
                {
                    ToggleButtonDisplay();
                }
                if (Input.InputManager.KeyPressed(Keys.LeftShift))
                {
                    ToggleTitleSafeDisplay();
                }
                // Update rate: count calls and add elapsed seconds until the window passes one
                // second, then divide. Example: 61 calls over 1.0167 s gives ups of about 60.
                float elapsed1 = (float)gameTime.ElapsedGameTime.TotalSeconds;
                updateCount++;
                uTimeSinceLastUpdate += elapsed1;
                if (uTimeSinceLastUpdate > updateInterval)
                {
                    ups = updateCount / uTimeSinceLastUpdate;

                    updateCount = 0;
                    // Subtracting the interval instead of zeroing keeps the leftover time, so
                    // 1.0167 leaves 0.0167 to start the next window.
                    uTimeSinceLastUpdate -= updateInterval;
                }
            }
        }   //  End of the Update Method

       /// <summary>
       /// Draws either the title-safe texture over the whole design screen at 85 percent black or
       /// the dark panel, never both, then the two rate lines and, if enabled, the input lists.
       /// </summary>
       public void Display(GameTime gameTime, SpriteBatch spriteBatch)
       {
         if (displayTitleSafeArea == true)
         {
             spriteBatch.Draw(titleSafe, new Rectangle(0, 0, GameProperties.DesignScreenWidth, GameProperties.DesignScreenHeight), Color.Black * 0.85f);
         }
         else
         {
             
             debugAreaSize = new Rectangle(0, 0, GameProperties.DesignScreenWidth, 096);
             if (displayButtonPressInformation == true)
             {
                 debugAreaSize = new Rectangle(0, 0, GameProperties.DesignScreenWidth, 160);
             }

             spriteBatch.Draw(backdrop, debugAreaSize, new Color(0f, 0f, 0f, .85f));
         }

             //Frames Per Second Calculation
             float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

             // The frame rate uses the same window scheme as the update rate in Update, but counts
             // calls to Display.
             frameCount++;
             timeSinceLastUpdate += elapsed;

             if (timeSinceLastUpdate > updateInterval)
             {
                 fps = frameCount / timeSinceLastUpdate;
                 frameCount = 0;
                 timeSinceLastUpdate -= updateInterval;
             }
             // Both rate lines sit at x 48, 24 pixels apart; the button lists start at x 288 on
             // the same rows and continue down in 24 pixel steps to y 120.
             spriteBatch.DrawString(debugFont, ("Update Calls Per Second: " + ups.ToString()), new Vector2(48, 24), Color.Snow);
             spriteBatch.DrawString(debugFont, ("Frames Per Second: " + fps.ToString()), new Vector2(48, 48), Color.Snow);

             if (displayButtonPressInformation == true)
             {
                 // Runs before any of the five state lists below are read.
                 Input.InputManager.ButtonProcessingUpdate();
                 String manyButtons = "Keyboard Input: ";
                 // ind only records whether an entry has been written yet: the first entry is
                 // added bare and later ones get a comma and space, so entries A and B give
                 // Keyboard Input: A, B, and an empty list ends with <NONE>.
                 int ind = 0;
                 foreach (string state in Input.InputManager.KeyStatesList)
                 {
                     if (ind == 0)
                     {
                         manyButtons += state;
                         ind++;
                     }
                     else
                     {
                         manyButtons += ", " + state;
                     }
                 }
                 if (ind == 0)
                 {
                     manyButtons += "<NONE>";
                 }

                 // The same joining rule is repeated for each of the four gamepad lists.
                 String manyButtons2 = "Player One Gamepad Input: ";
                 ind = 0;
                 foreach (string state in Input.InputManager.PlayerOneGamePadStateList)
                 {
                     if (ind == 0)
                     {
                         ind++;
                         manyButtons2 += state;
                     }
                     else
                     {
                         manyButtons2 += ", " + state;
                     }
                 }

                 if (ind == 0)
                 {
                     manyButtons2 += "<NONE>";
                 }

                 String manyButtons3 = "Player Two Gamepad Input: ";
                 ind = 0;
                 foreach (string state in Input.InputManager.PlayerTwoGamePadStateList)
                 {
                     if (ind == 0)
                     {
                         ind++;
                         manyButtons3 += state;
                     }
                     else
                     {
                         manyButtons3 += ", " + state;
                     }
                 }

                 if (ind == 0)
                 {
                     manyButtons3 += "<NONE>";
                 }

                 String manyButtons4 = "Player Three Gamepad Input: ";
                 ind = 0;
                 foreach (string state in Input.InputManager.PlayerThreeGamePadStateList)
                 {
                     if (ind == 0)
                     {
                         ind++;
                         manyButtons4 += state;
                     }
                     else
                     {
                         manyButtons4 += ", " + state;
                     }
                 }
                 if (ind == 0)
                 {
                     manyButtons4 += "<NONE>";
                 }

                 String manyButtons5 = "Player Four Gamepad Input: ";
                 ind = 0;
                 foreach (string state in Input.InputManager.PlayerFourGamePadStateList)
                 {
                     if (ind == 0)
                     {
                         ind++;
                         manyButtons5 += state;
                     }
                     else
                     {
                         manyButtons5 += ", " + state;
                     }
                 }

                 if (ind == 0)
                 {
                     manyButtons5 += "<NONE>";
                 }

                 // Loop through all the keys
                 spriteBatch.DrawString(debugFont, manyButtons, new Vector2(288, 24), Color.Snow,
                     0F, Vector2.Zero, 1.0f, SpriteEffects.None, 0F);

                 // Loop through only player one gamepad
                 // Only care about the controller of player one
                 spriteBatch.DrawString(debugFont, manyButtons2, new Vector2(288, 48), Color.Snow, 0F,
                     Vector2.Zero, 1.0f, SpriteEffects.None, 0F);

                 // Loop through only player two gamepad
                 spriteBatch.DrawString(debugFont, manyButtons3, new Vector2(288, 72), Color.Snow, 0F,
                     Vector2.Zero, 1.0f, SpriteEffects.None, 0F);
                 // Loop through only player three gamepad
                 spriteBatch.DrawString(debugFont, manyButtons4, new Vector2(288, 96), Color.Snow, 0F,
                     Vector2.Zero, 1.0f, SpriteEffects.None, 0F);

                 // Loop through only player four gamepad
                 spriteBatch.DrawString(debugFont, manyButtons5, new Vector2(288, 120), Color.Snow, 0F,
                     Vector2.Zero, 1.0f, SpriteEffects.None, 0F);
             }

       }   //  End of the Debug Draw Method

        #endregion Methods

    }   //  End of the Debug Class
}
