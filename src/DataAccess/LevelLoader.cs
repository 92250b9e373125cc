// Level file format: Content/Levels/<scene code>.txt, plain text, one level a file, one "keyword arguments"
// line each; blank lines and lines starting with // are skipped. x is the column and y the row of a tile,
// both from 0 at the top left. Enum names are those of MRPG.RougePuzzle.
//
//   name Dungeon 1                  the Text naming the level (the rest of the line)
//   level 1 1 5                     game, dungeon, level: SetGameDungeonLevel, which picks the controller's per-level rules
//   map                             then one line per row of tiles, all as wide, until "end":
//   ##########                        # Wall   . Floor   _ Pit   ^ Spike (deadly at the start)   v Spike (safe at the start)
//   #..b...E.#                        % Vine   c Crumbling   i Ice   f Flame wall   p Flame pillar   o Flame ignition point
//   ##########                        * Colour change   z Fade   X Exit   E Pit that becomes the exit when the level's rule holds
//   end                               b Button   s Switch   t Toggle (on floor)
//   color 3 1 Red                   RougePuzzleColor of the button, switch or toggle at x y (Normal if none)
//   change 1 3 Orange               start ColorChangeTileColor of the colour change tile at x y (Green if none)
//   flame 4 2 UpRight               FlameType of the flame wall at x y (None if none)
//   pillar 4 3 AlwaysOn             FlamePillarType of the flame pillar at x y (None if none)
//   hero 1 1                        the player
//   avatar MonsterUD 3 4 Up         a RougePuzzleAvatarType at x y, then optionally a RougePuzzleDirection (monsters: the
//   avatar Block 2 2 None Red         way they start) and a RougePuzzleColor; listed in movement priority order
//   neck 5 5                        the neck of the Boss01 avatar above, rising from tile x y
//   event Exit 7 1 Dungeon2         a RougePuzzleEvent at x y: Exit loads the scene code (next level or
//   event Dialogue 2 1 SomeScene      EnigmaDungeonsLevelSelect); Dialogue opens the dialogue scene of that code
#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using MRPG.GUI;
using MRPG.RougePuzzle;
#endregion

namespace MRPG.DataAccess
{
    /// <summary>
    /// Reads the level files and builds the level scenes
    /// </summary>
    public static class LevelLoader
    {
        #region Fields
        /// <summary>The map characters, in the order of their tile types in LegendType</summary>
        const string Legend = "#._^v%cifpo*zXEbst";

        static readonly RougeMapTileType[] LegendType = {
            RougeMapTileType.Wall, RougeMapTileType.Floor, RougeMapTileType.Pit, RougeMapTileType.Spike, RougeMapTileType.Spike,
            RougeMapTileType.Vine, RougeMapTileType.Crumbling, RougeMapTileType.Ice, RougeMapTileType.Flame, RougeMapTileType.FlamePillar,
            RougeMapTileType.FlameIgnitionPoint, RougeMapTileType.ColorChange, RougeMapTileType.Fade, RougeMapTileType.Exit,
            RougeMapTileType.Pit, RougeMapTileType.Floor, RougeMapTileType.Floor, RougeMapTileType.Floor };

        /// <summary>The tile sheet index of each RougeMapTileType (spikes and colour change tiles are placed from it)</summary>
        static readonly int[] TypeImage = { 0, 1, 1, 2, 4, 1, 5, 6, 7, 8, 39, 10, 9 };

        /// <summary>Where the flame sprites of a flame wall sit: up, left, right, down spouts and the centre</summary>
        static readonly Vector2[] SpoutOffset = { new Vector2(0, -18), new Vector2(-18, 0), new Vector2(18, 0), new Vector2(0, 18), Vector2.Zero };

        const int TileSize = 64;
        const string Images = "Images\\\\Enigma Dungeons\\\\";

        /// <summary>The folder of the shipped level files</summary>
        static readonly string LevelFolder = Path.Combine(AppContext.BaseDirectory, "Content", "Levels");
        #endregion

        #region Methods
        /// <summary>
        /// The scene codes of the shipped levels (their file names), in order
        /// </summary>
        public static List<string> LevelCodes()
        {
            return Directory.GetFiles(LevelFolder, "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Builds the scene of a shipped level
        /// </summary>
        /// <param name="sceneCode">The level's scene code</param>
        public static Scene Load(string sceneCode)
        {
            return LoadFile(Path.Combine(LevelFolder, sceneCode + ".txt"));
        }

        /// <summary>
        /// Reads a level file and builds its scene, named after the file: the tile map, the puzzle map with its
        /// tile sprites and events, the avatars, the controller, the level's name and its timer gauge
        /// </summary>
        /// <param name="fileName">The level file</param>
        /// <exception cref="InvalidDataException">A line is malformed; the message names the file and the line</exception>
        public static Scene LoadFile(string fileName)
        {
            string name = "";
            int game = 0, dungeon = 0, level = 0;
            List<string> rows = null;
            RougePuzzleMapTileData[,] tiles = null;
            SVector2 count = new SVector2(0);
            Scene scene = null;
            RougePuzzleController controller = null;
            RougePuzzleAvatar hero = null;
            List<RougePuzzleAvatar> occupants = new List<RougePuzzleAvatar>();
            List<Action> build = new List<Action>();

            ref RougePuzzleMapTileData At(string[] f, int i) => ref tiles[int.Parse(f[i]), int.Parse(f[i + 1])];
            Vector2 World(SVector2 at) => new Vector2((at.X - count.X / 2f + 0.5f) * TileSize, (at.Y - count.Y / 2f + 0.5f) * TileSize);

            #region Read
            string[] lines = File.ReadAllLines(fileName);
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                try
                {
                    if (rows != null && tiles == null)
                    {
                        if (line != "end")
                        {
                            if (rows.Count > 0 && line.Length != rows[0].Length)
                                throw new FormatException("the row is " + line.Length + " tiles wide, the first " + rows[0].Length);
                            foreach (char c in line)
                                if (Legend.IndexOf(c) < 0)
                                    throw new FormatException("'" + c + "' is no tile");
                            rows.Add(line);
                            continue;
                        }
                        count = new SVector2(rows[0].Length, rows.Count);
                        tiles = new RougePuzzleMapTileData[count.X, count.Y];
                        for (int x = 0; x < count.X; x++)
                            for (int y = 0; y < count.Y; y++)
                            {
                                char c = rows[y][x];
                                ButtonSwitchToggle bst = (ButtonSwitchToggle)("bst".IndexOf(c) + 1);
                                tiles[x, y] = new RougePuzzleMapTileData(c != '#' && c != 'p', LegendType[Legend.IndexOf(c)], bst,
                                    bst == ButtonSwitchToggle.None ? ButtonSwitchToggleState.OnLeft : ButtonSwitchToggleState.OffRight, RougePuzzleColor.Normal,
                                    c == '^', false, c == 'c' ? 2 : c == 'z' ? 3 : 0, FlameType.None, false,
                                    c == '*' ? ColorChangeTileColor.Green : ColorChangeTileColor.None, null, null);
                            }
                        continue;
                    }
                    if (line.Length == 0 || line.StartsWith("//"))
                        continue;

                    string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    switch (f[0])
                    {
                        case "name":
                            name = line.Substring(4).Trim();
                            break;
                        case "level":
                            game = int.Parse(f[1]);
                            dungeon = int.Parse(f[2]);
                            level = int.Parse(f[3]);
                            break;
                        case "map":
                            rows = new List<string>();
                            break;
                        case "color":
                            At(f, 1).TileColor = Enum.Parse<RougePuzzleColor>(f[3]);
                            break;
                        case "change":
                            At(f, 1).ColorChangeColor = Enum.Parse<ColorChangeTileColor>(f[3]);
                            break;
                        case "flame":
                            At(f, 1).TypeOfFlameWall = Enum.Parse<FlameType>(f[3]);
                            break;
                        case "pillar":
                            At(f, 1).TypeOfFlamePillar = Enum.Parse<FlamePillarType>(f[3]);
                            At(f, 1).FlameActive = At(f, 1).TypeOfFlamePillar == FlamePillarType.AlwaysOn;
                            break;
                        case "hero":
                            {
                                At(f, 1);
                                SVector2 at = new SVector2(int.Parse(f[1]), int.Parse(f[2]));
                                build.Add(() => occupants.Add(hero = Avatar(scene, RougePuzzleAvatarType.None, RougePuzzleColor.Normal, World(at), at, RougePuzzleDirection.Stationary, occupants.Count)));
                            }
                            break;
                        case "avatar":
                            {
                                RougePuzzleAvatarType type = Enum.Parse<RougePuzzleAvatarType>(f[1]);
                                At(f, 2);
                                SVector2 at = new SVector2(int.Parse(f[2]), int.Parse(f[3]));
                                RougePuzzleDirection direction = f.Length > 4 ? Enum.Parse<RougePuzzleDirection>(f[4]) : RougePuzzleDirection.None;
                                RougePuzzleColor color = f.Length > 5 ? Enum.Parse<RougePuzzleColor>(f[5]) : RougePuzzleColor.Normal;
                                build.Add(() => occupants.Add(Avatar(scene, type, color, World(at), at, direction, occupants.Count)));
                            }
                            break;
                        case "neck":
                            {
                                At(f, 1);
                                SVector2 at = new SVector2(int.Parse(f[1]), int.Parse(f[2]));
                                build.Add(() => new RougePuzzleAvatarBoss01Neck(6, 0.4f, World(at), occupants.Last(a => a.Type == RougePuzzleAvatarType.Boss01), Vector2.Zero));
                            }
                            break;
                        case "event":
                            {
                                RougePuzzleEventType type = Enum.Parse<RougePuzzleEventType>(f[1]);
                                At(f, 2);
                                int x = int.Parse(f[2]), y = int.Parse(f[3]);
                                string code = f[4];
                                build.Add(() => tiles[x, y].Event = new RougePuzzleEvent(controller, type, code));
                            }
                            break;
                        default:
                            throw new FormatException("\"" + f[0] + "\" is no keyword");
                    }
                }
                catch (Exception e)
                {
                    throw new InvalidDataException(fileName + " line " + (n + 1) + ": " + e.Message, e);
                }
            }
            #endregion

            #region Build
            scene = new Scene(ScenePlacementType.Game);
            scene.Name = Path.GetFileNameWithoutExtension(fileName);
            scene.Cameras.Add(new Camera2D(scene));
            controller = new RougePuzzleController(scene);

            int[,] images = new int[count.X, count.Y];
            TileMap tileMap = new TileMap(scene, Images + "tiles", Vector2.Zero, new SVector2(8, 6), count, images);
            tileMap.Layer = -100;
            for (int x = 0; x < count.X; x++)
                for (int y = 0; y < count.Y; y++)
                {
                    Vector2 position = World(new SVector2(x, y));
                    images[x, y] = TypeImage[(int)tiles[x, y].Type];
                    if (tiles[x, y].Type == RougeMapTileType.Spike)
                        images[x, y] = dungeon == 3 ? (tiles[x, y].SpikesDeadly ? 20 : 16) : (tiles[x, y].SpikesDeadly ? 3 : 2);
                    if (tiles[x, y].Type == RougeMapTileType.ColorChange)
                        images[x, y] += (int)tiles[x, y].ColorChangeColor;

                    switch (rows[y][x])
                    {
                        case '_':
                            tileMap.FadeTile(new SVector2(x, y), 0, 1f);
                            break;
                        case 'b':
                        case 's':
                        case 't':
                            int frame = 2 * (int)tiles[x, y].TileColor;
                            tiles[x, y].Sprite1 = Sprite(scene, tiles[x, y].BST.ToString().ToLower(), position, 12, new int[] { frame, frame + 1 });
                            break;
                        case 'E':
                            tiles[x, y].Sprite1 = Sprite(scene, "pitExit", position, 3, new int[] { 2, 1, 0 }, new int[] { 0, 1, 2 });
                            tiles[x, y].Sprite1.Animation.ChangeCurrentFrame(2);
                            break;
                        case '%':
                            tiles[x, y].Sprite1 = Sprite(scene, "vineFront", position, 3, new int[] { 0, 1, 2 }, new int[] { 2, 1, 0 });
                            tiles[x, y].Sprite2 = Sprite(scene, "vineBack", position, 3, new int[] { 0, 1, 2 }, new int[] { 2, 1, 0 });
                            tiles[x, y].Sprite1.Animation.PauseAtEndOfAnimation = true;
                            tiles[x, y].Sprite2.Animation.PauseAtEndOfAnimation = true;
                            break;
                        case 'c':
                            tiles[x, y].Sprite1 = Sprite(scene, "crumbling", position, 3, new int[] { 0, 1 }, new int[] { 1, 2 });
                            break;
                        case 'p':
                            tiles[x, y].Sprite1 = Sprite(scene, "flamePillarTile", position, 5, new int[] { 0, 1, 2 }, new int[] { 3, 4 }, new int[] { 2, 1, 0 });
                            break;
                        case 'f':
                            string spouts = tiles[x, y].TypeOfFlameWall.ToString();
                            tiles[x, y].Sprite1 = Sprite(scene, "flameWall", position, 1, new int[] { 0 });
                            tiles[x, y].Sprite1.Layer = -51;
                            tiles[x, y].FlameWallSpouts = new bool[] { spouts.Contains("Up"), spouts.Contains("Left"), spouts.Contains("Right"), spouts.Contains("Down"), spouts != "None" };
                            tiles[x, y].FlameSprites = SpoutOffset.Select(o => Sprite(scene, "flame", position + o, 5, new int[] { 0 }, new int[] { 1, 2 }, new int[] { 3, 4 }, new int[] { 2, 1, 0 })).ToArray();
                            break;
                    }
                }
            RougePuzzleMap map = new RougePuzzleMap(scene, count, tiles, tileMap);

            foreach (Action action in build)
                action();

            controller.SetMap(map);
            controller.SetOccupants(occupants);
            controller.SetPlayerAvatar(hero);
            controller.SetGameDungeonLevel(game, dungeon, level);
            controller.RaiseFlameInitial();
            controller.RealignRougePuzzleOccupantLayer();

            new Text(scene, "Fonts\\\\fontGame", TextAlignment.LeftTop, new Vector2(-900, -520), false, 0, false, 0, name).Layer = 100;
            new TimerBarGauge(scene, Images + "timerGaugeCutout", new Vector2(860, 0), Images + "timerGauge", new SVector2(1), new int[][] { new int[] { 0 } }, 1, false,
                new List<string> { Images + "timerGaugeFillGreen", Images + "timerGaugeFillYellow", Images + "timerGaugeFillRed" }, new SVector2(1), new int[][] { new int[] { 0 } }, 1, false,
                new List<int> { 50, 25 }, false, 0, 600, 18, 1, 1, 1f);
            #endregion

            return scene;
        }

        /// <summary>
        /// A tile sprite the controller animates, one row of frames, under the occupants
        /// </summary>
        static AnimatedImage Sprite(Scene scene, string image, Vector2 position, int frames, params int[][] animations)
        {
            AnimatedImage sprite = new AnimatedImage(scene, Images + image, position, 0f, Vector2.One, new SVector2(frames, 1), animations, 10, false);
            sprite.Layer = -50;
            return sprite;
        }

        /// <summary>
        /// An avatar on its sheet of two frames a row: a row per animation the controller plays (the hero's
        /// walk up, down, left, right, push up, down, left, right and death; a monster's up, down, left, right),
        /// a block's row being its colour. The hero is the occupant of type None, as the controller reads it.
        /// </summary>
        static RougePuzzleAvatar Avatar(Scene scene, RougePuzzleAvatarType type, RougePuzzleColor color, Vector2 position, SVector2 at, RougePuzzleDirection direction, int priority)
        {
            int sheetRows = type == RougePuzzleAvatarType.None ? 9 : type == RougePuzzleAvatarType.Block ? 6 : type >= RougePuzzleAvatarType.MonsterSS && type <= RougePuzzleAvatarType.MonsterCC ? 4 : 1;
            int[][] animations = Enumerable.Range(0, sheetRows).Select(r => new int[] { 2 * r, 2 * r + 1 }).ToArray();
            if (type == RougePuzzleAvatarType.Block)
                animations = new int[][] { animations[(int)color] };
            string image = type == RougePuzzleAvatarType.None ? "hero" : char.ToLower(type.ToString()[0]) + type.ToString().Substring(1);

            RougePuzzleAvatar avatar = new RougePuzzleAvatar(scene, type, color, Images + image, new SVector2(2, sheetRows), position, at, 0.125f, 2f, animations);
            avatar.Direction = direction;
            avatar.SetMovementPriority(priority);
            return avatar;
        }
        #endregion
    }
}
