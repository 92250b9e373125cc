/*
 * Checks through InputManager that a key or pad button reads as pressed on one frame only and as
 * down until released, with keys put into the keyboard state by GameThread.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MRPG.Input;
using Xunit;

namespace MRPG.Tests
{
    public class InputTests
    {
        [Fact]
        public void KeyIsPressedOnItsFirstFrameThenHeldUntilReleased()
        {
            bool pressed = false, pressedLater = true, held = false, heldAfterRelease = true;

            GameThread.Frames(5);
            GameThread.Hold(Keys.NumPad7);
            // The frame after Hold is the first to see NumPad7, so KeyPressed should be true there
            // and false a frame later.
            GameThread.Run(g => pressed = InputManager.KeyPressed(Keys.NumPad7));
            GameThread.Run(g => { pressedLater = InputManager.KeyPressed(Keys.NumPad7); held = InputManager.KeyDown(Keys.NumPad7); });
            GameThread.Release(Keys.NumPad7);
            GameThread.Run(g => heldAfterRelease = InputManager.KeyDown(Keys.NumPad7));

            Assert.True(pressed);
            Assert.False(pressedLater);
            Assert.True(held);
            Assert.False(heldAfterRelease);
        }

        [Fact]
        public void PadButtonFromTheKeyboardPadIsPressedOnceThenUpWhenReleased()
        {
            bool pressedLater = true, up = true;

            // J reaches InputManager only through the SDL virtual pad, which reports at its next
            // event poll, so Until waits for the A press instead of a single frame.
            GameThread.Hold(Keys.J);
            GameThread.Until(() => InputManager.ButtonPressed(Buttons.A, PlayerIndex.One));
            GameThread.Run(g => { pressedLater = InputManager.ButtonPressed(Buttons.A, PlayerIndex.One); up = InputManager.ButtonUp(Buttons.A, PlayerIndex.One); });
            GameThread.Release(Keys.J);
            GameThread.Until(() => InputManager.ButtonUp(Buttons.A, PlayerIndex.One));

            Assert.False(pressedLater);
            Assert.False(up);
        }
    }
}
