/*
 * Drives the running game through a dialogue scene with key presses and checks a dialogue avatar's
 * fade, all on the game thread through GameThread. Each test copies what it sees into locals
 * inside Run and asserts only after its last Run, so the scene clean-up before the asserts runs
 * even when an expectation fails.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MRPG.Dialogue;
using MRPG.RougePuzzle;
using Xunit;

namespace MRPG.Tests
{
    public class DialogueTests
    {
        [Fact]
        public void DialogueTileOpensTheDialogueWhichAAdvancesAndTheLastAReturnsToTheLevel()
        {
            Player alpha = null;
            List<Scene> before = null;
            Scene level = null, dialogue = null;
            DialogueController controller = null;
            bool paused = false, printed = false, printingNext = false, back = false, gone = false;
            int printedSection = -1, nextSection = -1;
            List<float> blocks = null;

            // Sets the player's scenes aside and queues the level; the next Run expects it to be
            // the only active scene.
            GameThread.Run(g =>
            {
                alpha = PlayerManager.PlayerAlpha;
                before = alpha.ActiveScenes.ToList();
                alpha.ActiveScenes.Clear();
                GameManager.ScenesToLoad.Add(new SceneToLoad("Dungeon1Level5"));
            });
            GameThread.Run(g => level = alpha.ActiveScenes.Single());
            GameThread.Press(Keys.Right);
            // Pressing Right is expected to open the dialogue scene within the hundred frames
            // Until allows, with the level moved to the inactive scenes.
            GameThread.Until(() => (dialogue = GameManager.Scenes.FirstOrDefault(s => s.Name == "Dialogue01")) != null);
            GameThread.Run(g =>
            {
                paused = alpha.InactiveScenes.Contains(level) && !alpha.ActiveScenes.Contains(level) && alpha.ActiveScenes.Contains(dialogue);
                controller = dialogue.SceneObjects.OfType<DialogueController>().First();
            });

            // J presses the keyboard pad's A button; a press while the first section prints is
            // expected to finish it at once, still on section 0.
            GameThread.Press(Keys.J);
            GameThread.Run(g => { printed = controller.DialogueWindows[0].FinishedPrinting; printedSection = controller.CurrentDialogueSection; });
            GameThread.Until(() => controller.ShowContinueButton);
            // Once the continue button shows, J should move to section 1, which starts printing
            // again.
            GameThread.Press(Keys.J);
            GameThread.Run(g => { nextSection = controller.CurrentDialogueSection; printingNext = !controller.DialogueWindows[0].FinishedPrinting; });

            // Two more rounds of finishing and continuing pass sections 1 and 2; the last J is
            // expected to close the dialogue and give the level back.
            for (int i = 0; i < 2; i++)
            {
                GameThread.Press(Keys.J);
                GameThread.Until(() => controller.ShowContinueButton);
                GameThread.Press(Keys.J);
            }
            GameThread.Run(g =>
            {
                back = alpha.ActiveScenes.Contains(level) && !alpha.InactiveScenes.Contains(level);
                gone = !GameManager.Scenes.Contains(dialogue) && !alpha.ActiveScenes.Contains(dialogue);
                blocks = ((RougePuzzleController)GameManager.SearchSceneForFirstObjectName("Dungeon1Level5", "RougePuzzleController")).Occupants.Where(o => o.Type == RougePuzzleAvatarType.Block).Select(o => o.Visibility).ToList();
                // Unloading the level is queued in this frame, and the set-aside scenes come back
                // in the next.
                GameManager.ScenesToUnload.Add(level);
            });
            GameThread.Run(g => alpha.ActiveScenes.AddRange(before));

            Assert.True(paused);
            Assert.True(printed);
            Assert.Equal(0, printedSection);
            Assert.Equal(1, nextSection);
            Assert.True(printingNext);
            Assert.True(back);
            Assert.True(gone);
            Assert.Equal(new List<float> { 0.5f, 0.5f }, blocks);
        }

        [Fact]
        public void AvatarFadesToTheBrightnessItIsSet()
        {
            Color faded = Color.White;

            GameThread.Run(g =>
            {
                Scene scene = new Scene(ScenePlacementType.GUI);
                DialogueAvatar avatar = new DialogueAvatar(scene, "Images\\\\Dialogue\\\\avatarHero", Vector2.Zero, 0);
                avatar.brightnessSet = 0.5f;
                // Sixty Process calls are expected to carry the colour all the way to half of
                // white.
                for (int i = 0; i < 60; i++)
                    avatar.Process();
                faded = avatar.ObjectColor;
                GameManager.Scenes.Remove(scene);
            });

            Assert.Equal(Operators.PercentColor(Color.White, 0.5f), faded);
        }
    }
}
