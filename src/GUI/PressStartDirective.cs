/*
 * Shows an animated "press any button" sprite that waits for a gamepad press from any of four
 * controllers, then runs an EasyStorage device prompt. Once a device is chosen and enabled,
 * control passes to the controller that pressed, as the alpha player. Process polls input only
 * while Active is true and HasInitiated is false. SaveDeviceCreation sets HasInitiated, and its
 * DeviceSelected handler calls AlphaPlayerContinue, which clears Active, hides the sprite and runs
 * the queued Actions. Process then counts five more calls before making the menu's items and
 * cursors visible.
 */
using System.Collections.Generic;
using System.Timers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;
using MRPG;
using MRPG.Input;
using MRPG.GUI;

namespace MRPG.GUI
{
    public class PressStartDirective : MRPGDrawableObject
    {
        /// <summary>
        /// True while the prompt animates and listens for input; AlphaPlayerContinue clears it and
        /// ResetPressStart sets it again.
        /// </summary>
        public bool Active;
        /// <summary>
        /// Set as soon as a press starts the save-device flow, so later frames stop polling
        /// buttons; only ResetPressStart clears it.
        /// </summary>
        bool HasInitiated;
        public Animate Animation;
        /// <summary>
        /// Frame picked by the animation on the last active Process call; Draw keeps using it after
        /// Active turns false.
        /// </summary>
        int frameToDraw;
        GameMenu Menu;
        /// <summary>
        /// Starts true; while it stays true, Process counts calls on countShow after the prompt
        /// goes inactive, then clears it once the menu is revealed.
        /// </summary>
        public bool MenuShow;
        public int countShow;

        /// <summary>
        /// Run in list order with the new alpha player once a device is chosen.
        /// </summary>
        public List<GameMenuItemAction> Actions;

        /// <summary>
        /// Switched on by AlphaPlayerContinue; this class never switches it off.
        /// </summary>
        PurchaseCheck Purchase;

        /// <summary>
        /// Owner is assigned first because texture loading and InitializeDraw both go through that
        /// scene; InitializeDraw registers the object for drawing and processing and gives it an
        /// ID.
        /// </summary>
        public PressStartDirective(Scene s, GameMenu menu, PurchaseCheck purchase, string image, Vector2 pos, float rot, Vector2 size, SVector2 framesOnSheet, int[][] animations, int fps, bool startOnCreation)
         : base()
        {
            Owner = s;
            Menu = menu;
            Actions = new List<GameMenuItemAction>();
            Purchase = purchase;
            sprite = new SpriteSheet(Owner.LoadTexture(image), framesOnSheet);
            position = pos;
            rotation = rot;
            scale = size;
            visibility = 1;
            visible = true;
            color = Color.White;
            MenuShow = true;
            Animation = new Animate(animations, fps, false);
            // Animation 0 is started here only when startOnCreation is true.
            if (startOnCreation)
            {
                Animation.Play(0, true);
            }
            InitializeDraw();
        }

        /// <summary>
        /// Returns the prompt to its waiting state; MenuShow and countShow are not touched here.
        /// </summary>
        public void ResetPressStart()
        {
            Active = true;
            visible = true;
            HasInitiated = false;
        }

        /// <summary>
        /// Holds the shared device made by SaveDeviceCreation; each call replaces it with a new
        /// one.
        /// </summary>
        EasyStorage.IAsyncSaveDevice saveDevice;

        /// <summary>
        /// player is the 0-based controller index, 0 for PlayerIndex.One up to 3 for
        /// PlayerIndex.Four, and is passed on to AlphaPlayerContinue.
        /// </summary>
        void SaveDeviceCreation(int player)
        {
            HasInitiated = true;
            EasyStorage.SharedSaveDevice saveDeviceShared = new SharedSaveDevice();
            // Adding the device as a game component lets the game update it each frame along with
            // its other components.
            GameManager.GameReference.Components.Add(saveDeviceShared);
            saveDevice = saveDeviceShared;

            saveDeviceShared.DeviceSelectorCanceled += (s, e) =>
            {
                e.Response = SaveDeviceEventResponse.Force; // The user didn't choose a device so we force the selector again.
            };

            // If the storage device is disconnected or unavailble, we'll need to
            // force the user to select a new one.
            saveDeviceShared.DeviceDisconnected += (s, e) =>
            {
                e.Response = SaveDeviceEventResponse.Force; // The device was disconnected so we force the selector again.
            };

            saveDeviceShared.PromptForDevice();

            // Once the user selects a device, we'll load up their settings and high scores.
            saveDeviceShared.DeviceSelected += (s, e) =>
            {
                // The sender is cast to SaveDevice and published through DataManager before
                // LoadSettings and LoadHighScores run.
                DataManager.SaveDevice = (SaveDevice)s;


                // If the device is not enabled nothing more happens here: HasInitiated stays true,
                // so Process no longer polls buttons and the prompt stays active.
                if (saveDeviceShared.Enabled)
                {
                    DataManager.LoadSettings();
                    DataManager.LoadHighScores();
                    Menu.ResetSelectability();
                    AlphaPlayerContinue(player);
                }
                ;
            };
        }

        /// <summary>
        /// Order matters: the scene list is trimmed on whichever player is alpha before
        /// ChangeAlphaPlayer, and the owner scene is added to the new alpha player afterwards.
        /// </summary>
        public void AlphaPlayerContinue(int player)
        {
            Active = false;
            visible = false;
            Purchase.Active = true;
            // Keeps only the last entry of the current alpha player's ActiveScenes; with three
            // scenes, RemoveRange(0, 2) drops the first two. An empty list gives a count of -1,
            // which RemoveRange rejects with an exception, so at least one scene is expected.
            PlayerManager.PlayerAlpha.ActiveScenes.RemoveRange(0, PlayerManager.PlayerAlpha.ActiveScenes.Count - 1);
            PlayerManager.ChangeAlphaPlayer(player);
            // Deactivating everyone first leaves the chosen controller as the only active player.
            PlayerManager.SetAllPlayersInactive();
            PlayerManager.SetPlayerActive(PlayerManager.PlayerAlpha, true);
            PlayerManager.PlayerAlpha.AddActiveScene(Owner);
            List<Player> list = new List<Player>();
            list.Add(PlayerManager.PlayerAlpha);
            // From here on only the alpha player may drive the menu.
            Menu.PlayerAllowedInput = list;
            Menu.Active = true;

            foreach (GameMenuItemAction action in Actions)
            {
                action.Act(PlayerManager.PlayerAlpha);
            }
        }

        public override void Process()
        {
            if (Active)
            {
                // Polling stops once a press has started the storage flow, so later presses do not
                // open another device prompt.
                if (!HasInitiated)
                {
                    #region Player 0 Check
                    // Any of these twelve buttons on the first controller counts; the three blocks
                    // below repeat the check for controllers two to four and pass indices 1 to 3.
                    if (InputManager.ButtonPressed(Buttons.A, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.B, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.X, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.Y, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.Start, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.Back, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.LeftStick, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.RightStick, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.LeftShoulder, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.RightShoulder, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.LeftTrigger, PlayerIndex.One) ||
                        InputManager.ButtonPressed(Buttons.RightTrigger, PlayerIndex.One))
                    {
                        SaveDeviceCreation(0);
                    }
                    #endregion
                    #region Player 1 Check
                    if (InputManager.ButtonPressed(Buttons.A, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.B, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.X, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.Y, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.Start, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.Back, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.LeftStick, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.RightStick, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.LeftShoulder, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.RightShoulder, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.LeftTrigger, PlayerIndex.Two) ||
                        InputManager.ButtonPressed(Buttons.RightTrigger, PlayerIndex.Two))
                    {
                        SaveDeviceCreation(1);
                    }
                    #endregion
                    #region Player 2 Check
                    if (InputManager.ButtonPressed(Buttons.A, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.B, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.X, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.Y, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.Start, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.Back, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.LeftStick, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.RightStick, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.LeftShoulder, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.RightShoulder, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.LeftTrigger, PlayerIndex.Three) ||
                        InputManager.ButtonPressed(Buttons.RightTrigger, PlayerIndex.Three))
                    {
                        SaveDeviceCreation(2);
                    }
                    #endregion
                    #region Player 3 Check
                    if (InputManager.ButtonPressed(Buttons.A, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.B, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.X, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.Y, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.Start, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.Back, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.LeftStick, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.RightStick, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.LeftShoulder, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.RightShoulder, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.LeftTrigger, PlayerIndex.Four) ||
                        InputManager.ButtonPressed(Buttons.RightTrigger, PlayerIndex.Four))
                    {
                        SaveDeviceCreation(3);
                    }
                    #endregion
                }
                // Image effects and the animation advance only while the prompt is active.
                foreach (ImageEffect e in Effects)
                {
                    e.Process();
                }
                frameToDraw = Animation.AnimateSprite();
            }
            else if (MenuShow)
            {
                // Counts Process calls once the prompt is inactive: countShow goes 1, 2, 3, 4, 5,
                // and on the fifth call the menu items and cursors become visible and MenuShow is
                // cleared so this branch stops running.
                countShow++;
                if (countShow >= 5)
                {
                    MenuShow = false;
                    foreach (GameMenuItem gmi in Menu.MenuItems)
                        gmi.Visible = true;
                    foreach (GameMenuCursor gmc in Menu.MenuCursors)
                        gmc.Visible = true;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
            {
                // PositionAdjust is added to the base position, and multiplying the color by
                // visibility scales all four channels, so 1 leaves it unchanged and 0.5 draws it
                // half faded.
                sprite.Draw(spriteBatch, frameToDraw, position + PositionAdjust, color * visibility, rotation, scale);
            }
        }

        /// <summary>
        /// No pre-render work is needed for this object.
        /// </summary>
        public override void PreRender()
        {
        }
    }
}
