using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace MRPG.Input
{
    /// <summary>Keeps this and the last frame's keyboard and game pad states for every object to read.</summary>
    public static class InputManager
    {
        #region Fields
        static KeyboardState currentKeyState;
        static KeyboardState lastKeyState;
        /// <summary>
        /// Indexed by (int)PlayerIndex, so only 0 to 3 are valid; any other player value throws
        /// IndexOutOfRangeException in the readers below.
        /// </summary>
        static GamePadState[] currentPadStates = new GamePadState[4];
        static GamePadState[] lastPadStates = new GamePadState[4];

        /// <summary>The names of the keys that are down, filled by ButtonProcessingUpdate.</summary>
        public static List<string> KeyStatesList = new List<string>();

        /// <summary>The names of player one's buttons that are down, filled by ButtonProcessingUpdate.</summary>
        public static List<string> PlayerOneGamePadStateList = new List<string>();

        /// <summary>The names of player two's buttons that are down, filled by ButtonProcessingUpdate.</summary>
        public static List<string> PlayerTwoGamePadStateList = new List<string>();

        /// <summary>The names of player three's buttons that are down, filled by ButtonProcessingUpdate.</summary>
        public static List<string> PlayerThreeGamePadStateList = new List<string>();

        /// <summary>The names of player four's buttons that are down, filled by ButtonProcessingUpdate.</summary>
        public static List<string> PlayerFourGamePadStateList = new List<string>();
        #endregion

        #region Update
        /// <summary>Reads the keyboard and the four game pads, keeping the last frame's states.</summary>
        public static void Update()
        {
            // Last must be saved before the new read, or KeyPressed would compare the frame with
            // itself. Call this once per frame: a second call makes last equal current and every
            // Pressed check false.
            lastKeyState = currentKeyState;
            currentKeyState = Keyboard.GetState();
            for (int i = 0; i < 4; i++)
            {
                lastPadStates[i] = currentPadStates[i];
                currentPadStates[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        /// <summary>Fills the lists of the names of the keys and buttons that are down.</summary>
        public static void ButtonProcessingUpdate()
        {
            // Cleared on every call so the lists hold only the names for the states Update last
            // stored.
            KeyStatesList.Clear();
            foreach (Keys key in currentKeyState.GetPressedKeys())
            {
                KeyStatesList.Add(key.ToString());
            }

            // Array order matches PlayerIndex, so padLists[i] belongs to currentPadStates[i].
            List<string>[] padLists = { PlayerOneGamePadStateList, PlayerTwoGamePadStateList, PlayerThreeGamePadStateList, PlayerFourGamePadStateList };
            for (int i = 0; i < 4; i++)
            {
                padLists[i].Clear();
                // Every Buttons value is tested one at a time, and each one that is down adds its
                // own name.
                foreach (Buttons button in System.Enum.GetValues(typeof(Buttons)))
                {
                    if (currentPadStates[i].IsButtonDown(button))
                    {
                        padLists[i].Add(button.ToString());
                    }
                }
            }
        }
        #endregion

        #region Keyboard
        /// <summary>Whether the key went down this frame.</summary>
        public static bool KeyPressed(Keys key)
        {
            // True for a single frame only: the next Update copies the down state into
            // lastKeyState.
            return currentKeyState.IsKeyDown(key) && lastKeyState.IsKeyUp(key);
        }

        /// <summary>Whether the key is held down.</summary>
        public static bool KeyDown(Keys key)
        {
            return currentKeyState.IsKeyDown(key);
        }
        #endregion

        #region Game Pad
        /// <summary>Whether the player's button went down this frame.</summary>
        public static bool ButtonPressed(Buttons button, PlayerIndex player)
        {
            return currentPadStates[(int)player].IsButtonDown(button) && lastPadStates[(int)player].IsButtonUp(button);
        }

        /// <summary>Whether the player's button is up.</summary>
        public static bool ButtonUp(Buttons button, PlayerIndex player)
        {
            return currentPadStates[(int)player].IsButtonUp(button);
        }
        #endregion
    }
}
