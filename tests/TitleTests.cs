/*
 * Exercises the title flow through the running game. Scenes are queued with Load and read a step
 * later, key presses go through GameThread, and Render draws one object into an off-screen target
 * so Lit can check its pixels. xUnit builds a fresh instance for each test, so the constructor's
 * snapshot and the Dispose restore wrap every test. StartTitle presses start and waits for the
 * main menu; pressing start is also what picks a save device, which the later settings saves and
 * loads rely on. Trial mode is simulated through Guide, and some tests switch it off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MRPG.GUI;
using MRPG.HighScore;
using Xunit;

namespace MRPG.Tests
{
    /// <summary>
    /// The title, its menus and the high scores, each test on scenes of its own: the player's other scenes are set
    /// aside (so they take no input) with no save device chosen, and everything is put back afterwards
    /// </summary>
    public class TitleTests : IDisposable
    {
        /// <summary>
        /// PlayerAlpha's active scenes at construction, added back in Dispose.
        /// </summary>
        List<Scene> aside;
        /// <summary>
        /// Save device at construction. Each test starts with none, so pressing start must choose
        /// one.
        /// </summary>
        IAsyncSaveDevice device;
        /// <summary>
        /// User volumes at construction; tests change them, and settings loads overwrite them.
        /// </summary>
        int effects, music;
        /// <summary>
        /// Copy of each high-score list. Taking ToList of every inner list keeps the copy apart
        /// from lists a test adds to.
        /// </summary>
        List<List<Score>> scores;
        /// <summary>
        /// Each player's Active flag, by player index.
        /// </summary>
        bool[] active;

        public TitleTests()
        {
            GameThread.Run(g =>
            {
                aside = PlayerManager.PlayerAlpha.ActiveScenes.ToList();
                PlayerManager.PlayerAlpha.ActiveScenes.Clear();
                device = DataManager.SaveDevice;
                DataManager.SaveDevice = null;
                effects = AudioManager.UserSoundEffectVolume;
                music = AudioManager.UserMusicVolume;
                scores = LocalHighScore.Scores.Select(s => s.ToList()).ToList();
                active = PlayerManager.Players.Select(p => p.Active).ToArray();
            });
        }

        public void Dispose()
        {
            // Unloads every scene the test left active for PlayerAlpha. A scene made for another
            // player has to be unloaded by its own test.
            GameThread.Run(g => GameManager.ScenesToUnload.AddRange(PlayerManager.PlayerAlpha.ActiveScenes));
            // Runs as a separate, later step, so the set-aside scenes return only after the queued
            // unload has had its step.
            GameThread.Run(g =>
            {
                PlayerManager.PlayerAlpha.ActiveScenes.AddRange(aside);
                DataManager.SaveDevice = device;
                AudioManager.UserSoundEffectVolume = effects;
                AudioManager.UserMusicVolume = music;
                // Lists are put back by index, replacing any list a test changed.
                for (int i = 0; i < scores.Count; i++)
                    LocalHighScore.Scores[i] = scores[i];
                for (int i = 0; i < active.Length; i++)
                    PlayerManager.Players[i].Active = active[i];
                // Trial simulation is left on after every test, because some tests switch it off.
                Guide.SimulateTrialMode = true;
            });
        }

        /// <summary>
        /// Loads a scene as the game loads it and returns its objects of one type, in the order they were made
        /// </summary>
        static List<T> Load<T>(string sceneCode)
        {
            // Queues the code in one step and reads the scene in the next. Last picks the newest
            // scene of that name and throws if none was built.
            List<T> found = null;
            GameThread.Run(g => GameManager.ScenesToLoad.Add(new SceneToLoad(sceneCode)));
            GameThread.Run(g => found = GameManager.Scenes.Last(s => s.Name == sceneCode).SceneObjects.OfType<T>().ToList());
            return found;
        }

        /// <summary>
        /// Loads the title and presses start on the keyboard pad; returns the main and the options menu
        /// </summary>
        static List<GameMenu> StartTitle()
        {
            List<GameMenu> menus = Load<GameMenu>("Title");
            GameThread.Press(Keys.G);
            // Waiting on Active, rather than a fixed number of steps, lets the title take as long
            // as it needs.
            GameThread.Until(() => menus[0].Active);
            return menus;
        }

        /// <summary>
        /// Saves settings of 21 and 34 on a ready device, then resets the volumes to 80 with no
        /// device. Pressing start must choose a device and load 21 and 34 back.
        /// </summary>
        [Fact]
        public void PressStartChoosesTheSaveDeviceLoadsTheSettingsAndShowsTheMenu()
        {
            GameThread.Run(g =>
            {
                SharedSaveDevice saved = new SharedSaveDevice();
                // Prompt, then Update in the same step, so SaveSettings writes through this
                // device.
                saved.PromptForDevice();
                saved.Update(new GameTime());
                DataManager.SaveDevice = saved;
                AudioManager.UserSoundEffectVolume = 21;
                AudioManager.UserMusicVolume = 34;
                DataManager.SaveSettings();
                AudioManager.UserSoundEffectVolume = AudioManager.UserMusicVolume = 80;
                DataManager.SaveDevice = null;
            });

            GameMenu menu = StartTitle()[0];
            // Waits until every menu item and the first cursor are shown.
            GameThread.Until(() => menu.MenuItems.All(i => i.Visible) && menu.MenuCursors[0].Visible);

            Assert.True(DataManager.SaveDevice is SharedSaveDevice && DataManager.SaveDevice.IsReady);
            Assert.Equal(21, AudioManager.UserSoundEffectVolume);
            Assert.Equal(34, AudioManager.UserMusicVolume);
            // The purchase warning is expected to be showing on the title.
            Assert.True(menu.Owner.SceneObjects.OfType<PurchaseCheck>().Single().warningImage.Visible);
        }

        /// <summary>
        /// Pressing start again while the device is being chosen must still make exactly one
        /// SharedSaveDevice.
        /// </summary>
        [Fact]
        public void PressingAgainBeforeTheSaveDeviceIsChosenMakesNoSecondDevice()
        {
            PressStartDirective pressStart = Load<PressStartDirective>("Title").Single();
            int before = 0, made = 0;

            // Devices are counted as game components, so the difference shows how many pressing
            // start added.
            GameThread.Run(g => before = g.Components.OfType<SharedSaveDevice>().Count());
            GameThread.Hold(Keys.G);
            GameThread.Until(() =>
            {
                // As soon as a new device component appears, start is processed once more while G
                // is still held; returning true ends the wait.
                if (GameManager.GameReference.Components.OfType<SharedSaveDevice>().Count() == before)
                    return false;
                pressStart.Process();
                return true;
            });
            GameThread.Release(Keys.G);
            GameThread.Run(g => made = g.Components.OfType<SharedSaveDevice>().Count() - before);

            Assert.Equal(1, made);
        }

        [Fact]
        public void MenuWrapsBothWaysAndSkipsTheUnselectableItem()
        {
            GameMenu menu = StartTitle()[0];
            List<int> selections = new List<int>();

            // With trial off, item 3 is not selectable, as the purchase test also expects.
            GameThread.Run(g => Guide.SimulateTrialMode = false);
            foreach (Keys key in new[] { Keys.W, Keys.W, Keys.S, Keys.S })
            {
                GameThread.Press(key);
                GameThread.Run(g => selections.Add(menu.CurrentSelection));
            }

            // Trace from 0: W wraps to 4, W skips 3 to land on 2, S skips 3 to land on 4, and S
            // wraps to 0.
            Assert.Equal(new[] { 4, 2, 4, 0 }, selections);
            // Only the selected item, 0, shows animation 1; the others show 0.
            Assert.Equal(new[] { 1, 0, 0, 0, 0 }, menu.MenuItems.Select(i => i.Animation.CurrentAnimation));
        }

        [Fact]
        public void WithoutWrapTheSelectionStaysOnTheLastSelectableItemBeforeUnselectableEnds()
        {
            GameMenu menu = null;
            List<int> selections = new List<int>();

            // Six items, of which only 2 and 3 are selectable, in a menu whose wrap setting is
            // left as GameMenu sets it.
            GameThread.Run(g =>
            {
                Scene scene = new Scene(ScenePlacementType.GUI);
                scene.Name = "Ends";
                PlayerManager.PlayerAlpha.AddActiveScene(scene);
                PlayerManager.PlayerAlpha.Active = true;
                menu = new GameMenu(scene, new List<Player> { PlayerManager.PlayerAlpha });
                menu.Active = true;
                for (int i = 0; i < 6; i++)
                    new GameMenuItem(menu, "Debug\\\\blank", new SVector2(1), new int[][] { new int[] { 0 } }, 1, Vector2.Zero, 0).Selectable = i == 2 || i == 3;
                menu.SetSelection(3);
            });
            GameThread.Press(Keys.S);
            GameThread.Run(g => { selections.Add(menu.CurrentSelection); menu.SetSelection(2); });
            GameThread.Press(Keys.W);
            GameThread.Run(g => selections.Add(menu.CurrentSelection));

            // From 3, S finds only unselectable items below and must stay on 3. From 2, W finds
            // only unselectable items above and must stay on 2.
            Assert.Equal(new[] { 3, 2 }, selections);
        }

        /// <summary>
        /// The menu sits on a scene active for player 1, while its input is PlayerAlpha's. Pressing
        /// right must leave the music volume at 50.
        /// </summary>
        [Fact]
        public void RightChangesNothingForAPlayerWhoseScenesLeaveOutTheMenu()
        {
            Scene scene = null;
            int before = 0, after = -1;

            GameThread.Run(g =>
            {
                scene = new Scene(ScenePlacementType.GUI);
                scene.Name = "Elsewhere";
                // The scene goes to Players[1], so the Dispose unload, which covers PlayerAlpha's
                // scenes only, misses it; this test queues the unload itself.
                PlayerManager.Players[1].AddActiveScene(scene);
                PlayerManager.PlayerAlpha.Active = true;
                GameMenu menu = new GameMenu(scene, new List<Player> { PlayerManager.PlayerAlpha });
                menu.Active = true;
                GameMenuItem music = new GameMenuItem(menu, "Debug\\\\blank", new SVector2(1), new int[][] { new int[] { 0 } }, 1, Vector2.Zero, 0);
                // Right on this item is wired to IncrementUserMusicVolume, so any change would
                // show in UserMusicVolume.
                music.Actions[(int)GameMenuActionOption.Right].Add(new GameMenuItemAction(music, GameMenuActionType.IncrementUserMusicVolume, false, 1, 0f, Vector2.Zero, ""));
                AudioManager.UserMusicVolume = before = 50;
            });
            GameThread.Press(Keys.D);
            GameThread.Run(g =>
            {
                after = AudioManager.UserMusicVolume;
                GameManager.ScenesToUnload.Add(scene);
            });

            Assert.Equal(before, after);
        }

        [Fact]
        public void HeldRightRaisesTheMusicFasterAndFasterAndBackSavesIt()
        {
            List<GameMenu> menus = StartTitle();
            List<int> volumes = new List<int>();
            int shown = 0, saved = 0;

            // Down, confirm, down: afterwards the selection is on an item where holding right
            // raises the music volume.
            GameThread.Press(Keys.S);
            GameThread.Press(Keys.J);
            GameThread.Press(Keys.S);
            GameThread.Run(g => AudioManager.UserMusicVolume = 50);
            GameThread.Hold(Keys.D);
            // The volume is recorded once per step while D is held, over 210 steps.
            for (int i = 0; i < 210; i++)
                GameThread.Run(g => volumes.Add(AudioManager.UserMusicVolume));
            GameThread.Release(Keys.D);
            GameThread.Press(Keys.S);
            GameThread.Press(Keys.S);
            GameThread.Run(g => shown = AudioManager.UserMusicVolume);
            // After two more downs, J is pressed. The test expects the setting to be saved and the
            // main menu to be active again.
            GameThread.Press(Keys.J);
            GameThread.Run(g =>
            {
                AudioManager.UserMusicVolume = 0;
                // LoadSettings reads from the device that pressing start chose, so the 0 is
                // replaced by whatever was saved.
                DataManager.LoadSettings();
                saved = AudioManager.UserMusicVolume;
            });

            // Steps where the volume rose. For example, rises at 1, 100, 104 and 106 pass: the
            // first gap of 99 is at least 90, and the last gap of 2 is at most 3.
            List<int> raised = Enumerable.Range(1, volumes.Count - 1).Where(i => volumes[i] > volumes[i - 1]).ToList();
            Assert.True(raised[1] - raised[0] >= 90 && raised[raised.Count - 1] - raised[raised.Count - 2] <= 3, string.Join(",", raised));
            Assert.Equal(shown, saved);
            Assert.True(menus[0].Active && !menus[1].Active);
        }

        [Fact]
        public void HighScoresPageTheScoreTypesFillTheEmptyRowsAndBGoesBackToTheTitle()
        {
            // A Guest score of 4200 in the first score type, so that list has at least one real
            // row.
            GameThread.Run(g => LocalHighScore.Scores[0].Add(new Score("Guest", "Guest.png", new List<int> { 4200 })));
            HighScoreScreenScoreDisplay display = Load<HighScoreScreenScoreDisplay>("HighScores").Single();
            // One shot before any key, and one after each of D, D and A.
            List<Color[]> shots = new List<Color[]> { Render(display) };
            foreach (Keys key in new[] { Keys.D, Keys.D, Keys.A })
            {
                GameThread.Press(key);
                shots.Add(Render(display));
            }
            // K is expected to unload HighScores and bring Title back.
            GameThread.Press(Keys.K);
            bool back = false;
            GameThread.Run(g => back = GameManager.Scenes.Any(s => s.Name == "Title") && !GameManager.Scenes.Any(s => s.Name == "HighScores"));

            Color first = new Color(0x3c, 0x9e, 0xf0), second = new Color(0xf0, 0x9e, 0x3c);
            // Index 100 * 1920 + 960 is x 960, y 100 of the target, which is object point (0,
            // -440) after Render's centring. Its colour must go first, second, first, second, so
            // paging wraps both ways between two types.
            Assert.Equal(new[] { first, second, first, second }, shots.Select(p => p[100 * 1920 + 960]));
            // Ten boxes down the left column, 70 pixels apart from y 225, must each hold white
            // text, so rows without a score are still drawn.
            Assert.All(Enumerable.Range(0, 10), row => Assert.True(Lit(shots[0], 460, 225 + 70 * row) > 0));
            // In the right column, the first row's box must hold more white than the second's.
            Assert.True(Lit(shots[0], 1360, 225) > Lit(shots[0], 1360, 295));
            Assert.True(back);
        }

        [Fact]
        public void PurchaseWithNobodySignedInStaysInTrialThenTheEndOfTrialLocksThePurchaseItem()
        {
            GameMenu menu = StartTitle()[0];
            PurchaseCheck check = menu.Owner.SceneObjects.OfType<PurchaseCheck>().Single();
            bool trial = false, selectableInTrial = false, selectable = true, notice = true;
            int selection = -1;

            // W twice from 0 lands on 3 by wrapping through 4. J on it, with nobody signed in,
            // must leave trial on.
            GameThread.Press(Keys.W);
            GameThread.Press(Keys.W);
            GameThread.Press(Keys.J);
            GameThread.Run(g =>
            {
                trial = Guide.IsTrialMode;
                selectableInTrial = menu.MenuItems[3].Selectable && menu.CurrentSelection == 3;
                // Ends trial simulation; its effects are read a step later.
                Guide.SimulateTrialMode = false;
            });
            GameThread.Run(g =>
            {
                selectable = menu.MenuItems[3].Selectable;
                selection = menu.CurrentSelection;
                notice = check.warningImage.Visible;
            });

            Assert.True(trial && selectableInTrial);
            Assert.False(selectable);
            // The locked item is drawn at 0.4 visibility, the selection moves off it to 0, and the
            // purchase warning hides.
            Assert.Equal(0.4f, menu.MenuItems[3].Visibility);
            Assert.Equal(0, selection);
            Assert.False(notice);
        }

        [Fact]
        public void TextIsDrawnAtItsScale()
        {
            Text text = null;
            GameThread.Run(g =>
            {
                Scene scene = new Scene(ScenePlacementType.GUI);
                text = new Text(scene, "Fonts\\\\fontGame", "Enigma");
                text.Process();
                GameManager.Scenes.Remove(scene);
            });
            // Counts pixels with strong red, the glyphs on the black clear colour. Doubling the
            // scale should about quadruple them, and the factor of 3 leaves room for edges: 500 at
            // scale 1 needs more than 1500 at scale 2.
            int plain = Render(text).Count(c => c.R > 200);
            GameThread.Run(g => text.Scale = new Vector2(2));
            int doubled = Render(text).Count(c => c.R > 200);

            Assert.True(doubled > 3 * plain, plain + " then " + doubled);
        }

        /// <summary>
        /// Draws one object alone, centred as the scene's camera centres it, and reads the pixels back
        /// </summary>
        static Color[] Render(MRPGDrawableObject display)
        {
            // One Color per pixel of the 1920 x 1080 target, row by row.
            Color[] pixels = new Color[1920 * 1080];
            GameThread.Run(g =>
            {
                using (RenderTarget2D target = new RenderTarget2D(g.GraphicsDevice, 1920, 1080))
                using (SpriteBatch batch = new SpriteBatch(g.GraphicsDevice))
                {
                    g.GraphicsDevice.SetRenderTarget(target);
                    g.GraphicsDevice.Clear(Color.Black);
                    // Translating by (960, 540) puts the object's origin at the target's centre.
                    batch.Begin(transformMatrix: Matrix.CreateTranslation(960, 540, 0));
                    display.Draw(batch);
                    batch.End();
                    // The target is unbound before GetData reads it back, and the using blocks
                    // dispose the target and the batch on each call.
                    g.GraphicsDevice.SetRenderTarget(null);
                    target.GetData(pixels);
                }
            });
            return pixels;
        }

        /// <summary>
        /// Counts the white (text) pixels in a 100 x 40 box
        /// </summary>
        static int Lit(Color[] pixels, int left, int top)
        {
            int count = 0;
            // Covers rows top to top + 39 and columns left to left + 99. The box must fit inside
            // 1920 x 1080; for example, the tenth high-score row, at y 855, ends at 894.
            for (int y = top; y < top + 40; y++)
                for (int x = left; x < left + 100; x++)
                    if (pixels[y * 1920 + x].R > 200 && pixels[y * 1920 + x].B > 200)
                        count++;
            return count;
        }
    }
}
