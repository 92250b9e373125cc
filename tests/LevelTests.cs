/*
 * Loads puzzle levels and the level select as the game loads them, steps the hero with keyboard
 * pad keys and checks positions, tiles and loaded scenes; the last test feeds the level loader bad
 * files. With sets the player's scenes aside around each body and gives them back even when an
 * assertion in the body throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using MRPG.DataAccess;
using MRPG.GUI;
using MRPG.RougePuzzle;
using Xunit;

namespace MRPG.Tests
{
    public class LevelTests
    {
        static readonly FieldInfo inputAllowed = typeof(RougePuzzleController).GetField("inputAllowed", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Loads a scene as the game loads it, with the player's other scenes set aside (so they take no input),
        /// runs the body, then unloads what is left and gives the other scenes back
        /// </summary>
        static void With(string sceneCode, Action<Scene> body)
        {
            List<Scene> aside = null;
            Scene scene = null;
            GameThread.Frames(1);
            GameThread.Run(g =>
            {
                aside = PlayerManager.PlayerAlpha.ActiveScenes.ToList();
                PlayerManager.PlayerAlpha.ActiveScenes.Clear();
                GameManager.ScenesToLoad.Add(new SceneToLoad(sceneCode));
            });
            // Single expects the queued scene to be the only active one by this frame and throws
            // otherwise.
            GameThread.Run(g => scene = PlayerManager.PlayerAlpha.ActiveScenes.Single());
            try
            {
                body(scene);
            }
            finally
            {
                // Everything still active is unloaded, which may be a scene the body moved to
                // rather than the one loaded here; the set-aside scenes return a frame later.
                GameThread.Run(g => GameManager.ScenesToUnload.AddRange(PlayerManager.PlayerAlpha.ActiveScenes));
                GameThread.Run(g => PlayerManager.PlayerAlpha.ActiveScenes.AddRange(aside));
            }
        }

        /// <summary>
        /// Presses a key of the keyboard pad, then waits until the level's controller takes input again
        /// </summary>
        static void Step(Scene level, Keys key)
        {
            RougePuzzleController controller = level.SceneObjects.OfType<RougePuzzleController>().Single();
            GameThread.Press(key);
            // Waits for the controller to take input and every occupant to stop, so the next step
            // starts from rest; Until allows a hundred frames.
            GameThread.Until(() => (bool)inputAllowed.GetValue(controller) && controller.Occupants.All(o => !o.Moving));
        }

        static RougePuzzleAvatar At(Scene level, int x, int y)
        {
            // Throws unless exactly one occupant stands on the cell.
            return level.SceneObjects.OfType<RougePuzzleController>().Single().Occupants.Single(o => o.MapPosition == new SVector2(x, y));
        }

        static RougePuzzleMapTileData Tile(Scene level, int x, int y)
        {
            return level.SceneObjects.OfType<RougePuzzleMap>().Single().Tile[x, y];
        }

        static string[] Active()
        {
            string[] names = null;
            GameThread.Run(g => names = PlayerManager.PlayerAlpha.ActiveScenes.Select(s => s.Name).ToArray());
            return names;
        }

        static bool Loaded(Scene scene)
        {
            bool loaded = false;
            GameThread.Run(g => loaded = GameManager.Scenes.Contains(scene));
            return loaded;
        }

        [Fact]
        public void SelectLoadsTheChosenLevelBackReturnsAndBackItemGoesToTheTitle()
        {
            With("EnigmaDungeonsLevelSelect", select =>
            {
                // Counted before any press; expected to be one item per level code plus one, so N
                // codes give N + 1 items.
                int items = select.SceneObjects.OfType<GameMenu>().Single().MenuItems.Count;
                // Down then Enter should replace the select scene with Dungeon2Level1 and unload
                // it; Escape should bring the select scene back and unload the level.
                GameThread.Press(Keys.Down);
                GameThread.Press(Keys.Enter);
                string[] afterSelect = Active();
                bool selectLoaded = Loaded(select);
                Scene level = null;
                GameThread.Run(g => level = PlayerManager.PlayerAlpha.ActiveScenes.Single());
                GameThread.Press(Keys.Escape);
                string[] afterBack = Active();
                bool levelLoaded = Loaded(level);
                GameThread.Press(Keys.Up);
                GameThread.Press(Keys.Enter);

                Assert.Equal(LevelLoader.LevelCodes().Count + 1, items);
                Assert.Equal(new[] { "Dungeon2Level1" }, afterSelect);
                Assert.False(selectLoaded);
                Assert.Equal(new[] { "EnigmaDungeonsLevelSelect" }, afterBack);
                Assert.False(levelLoaded);
                Assert.Equal(new[] { "Title" }, Active());
            });
        }

        [Fact]
        public void HeroMovesPushesTheBlockOnTheButtonAndTheOpenedExitLoadsTheNextLevel()
        {
            With("Dungeon1Level5", level =>
            {
                RougePuzzleAvatar hero = At(level, 5, 4), block = At(level, 5, 3);
                // A moves the hero to (4,4) and D back to (5,4); the tile at (4,8) is still a pit
                // before the block moves.
                Step(level, Keys.A);
                Assert.Equal(new SVector2(4, 4), hero.MapPosition);
                Step(level, Keys.D);
                Assert.Equal(RougeMapTileType.Pit, Tile(level, 4, 8).Type);

                // W pushes the block from (5,3) to (5,2), which is expected to turn (4,8) into an
                // exit.
                Step(level, Keys.W);
                Assert.Equal(new SVector2(5, 2), block.MapPosition);
                Assert.Equal(RougeMapTileType.Exit, Tile(level, 4, 8).Type);

                // From (5,3), where the push left the hero, these steps walk (5,4), (4,4), (4,5),
                // (4,6), (4,7) and then the exit at (4,8), which should load Dungeon2Level1 and
                // unload this level.
                foreach (Keys key in new[] { Keys.S, Keys.A, Keys.S, Keys.S, Keys.S, Keys.S })
                    Step(level, key);
                Assert.Equal(new[] { "Dungeon2Level1" }, Active());
                Assert.False(Loaded(level));
            });
        }

        [Fact]
        public void BlockPushedIntoAPitSinks()
        {
            With("Dungeon1Level5", level =>
            {
                // The first A takes the hero from (5,4) to (4,4) beside the block; the second
                // pushes the block to (2,4), where it is expected to sink.
                RougePuzzleAvatar block = At(level, 3, 4);
                Step(level, Keys.A);
                Step(level, Keys.A);
                Assert.Equal(new SVector2(2, 4), block.MapPosition);
                Assert.False(block.Alive);
            });
        }

        [Fact]
        public void MonstersStepByTheirPatternAndOneSteppedOnKills()
        {
            With("Dungeon2Level1", level =>
            {
                // After one D the still monster should stay, the up-down one go from (9,2) to
                // (9,1) and the left-right one from (6,7) to (5,7).
                RougePuzzleAvatar hero = At(level, 1, 1), still = At(level, 5, 1), upDown = At(level, 9, 2), leftRight = At(level, 6, 7);
                Step(level, Keys.D);
                Assert.Equal(new SVector2(5, 1), still.MapPosition);
                Assert.Equal(new SVector2(9, 1), upDown.MapPosition);
                Assert.Equal(new SVector2(5, 7), leftRight.MapPosition);

                // Two more D steps bring the hero to (4,1) beside the still monster at (5,1); its
                // animation must not be 8 yet.
                Step(level, Keys.D);
                Step(level, Keys.D);
                Assert.NotEqual(8, hero.Animation.CurrentAnimation);
                // The step onto the monster uses Press and Until rather than Step, which would
                // wait for the controller to take input again.
                GameThread.Press(Keys.D);
                GameThread.Until(() => hero.Animation.CurrentAnimation == 8);
            });
        }

        [Fact]
        public void SpikesRisingUnderTheHeroKill()
        {
            With("Dungeon3Level1", level =>
            {
                // Two S steps take the hero from (3,2) to (3,4); D then moves it onto (4,4), whose
                // spikes are expected to be deadly.
                RougePuzzleAvatar hero = At(level, 3, 2);
                Step(level, Keys.S);
                Step(level, Keys.S);
                GameThread.Press(Keys.D);
                GameThread.Until(() => hero.Animation.CurrentAnimation == 8);
                Assert.True(Tile(level, 4, 4).SpikesDeadly);
            });
        }

        [Fact]
        public void FlameButtonTurnsTheWallToTheBurningPillarAndTheLitPillarOpensTheExit()
        {
            With("Dungeon4Level5", level =>
            {
                // Each Until has its own hundred frames, so the wall, the pillar and the exit may
                // change in turn after the one press.
                Assert.False(Tile(level, 8, 2).FlameActive);
                GameThread.Press(Keys.D);
                GameThread.Until(() => Tile(level, 7, 2).TypeOfFlameWall == FlameType.DownRight);
                GameThread.Until(() => Tile(level, 8, 2).FlameActive);
                GameThread.Until(() => Tile(level, 4, 6).Type == RougeMapTileType.Exit);
            });
        }

        [Fact]
        public void MalformedLevelFailsNamingTheFileAndLine()
        {
            string file = Path.Combine(Path.GetTempPath(), "h5-malformed-level.txt");
            File.WriteAllLines(file, new[] { "name Bad", "level 1 1 1", "map", "#####", "#.?.#", "#####", "end" });
            InvalidDataException tile = Assert.Throws<InvalidDataException>(() => LevelLoader.LoadFile(file));
            File.WriteAllLines(file, new[] { "map", "###", "#.#", "###", "end", "hero 1 1", "avatar Dragon 1 1" });
            InvalidDataException avatar = Assert.Throws<InvalidDataException>(() => LevelLoader.LoadFile(file));
            File.Delete(file);

            Assert.StartsWith(file + " line 5: ", tile.Message);
            Assert.StartsWith(file + " line 7: ", avatar.Message);
        }
    }
}
