/*
 * Holds the tile grid of a puzzle map. Each RougePuzzleMapTileData records one cell's floor flag,
 * tile type, switch state, color, hazard and flame settings, sprites, occupant and event.
 * RougePuzzleMap keeps the grid size, the tile array and a TileMap for drawing, and registers
 * itself with its scene when constructed. Its Process does no per-frame work.
 */
using System;
using System.Timers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MRPG;

namespace MRPG.RougePuzzle
{
    /// <summary>
    /// Being a struct, a tile read into a local is a copy, so changes must be written back through
    /// the array; the FlameWallSpouts and FlameSprites arrays are still shared between copies.
    /// </summary>
    public struct RougePuzzleMapTileData
    {
        public bool Floor;
        public RougeMapTileType Type; // What type of tile is it?
        public ButtonSwitchToggle BST;
        public ButtonSwitchToggleState BSTS; // Button switch on/off code
        public bool ButtonChange;
        public RougePuzzleColor TileColor;
        public bool SpikesDeadly;
        public bool VineTripped;
        public int CrumbleLevel;
        public FlamePillarType TypeOfFlamePillar;
        public FlameType TypeOfFlameWall;
        public bool FlameActive;
        public bool[] FlameWallSpouts;
        public bool FlameWallRotating;
        public float FlameRotateTo;
        public ColorChangeTileColor ColorChangeColor;
        public AnimatedImage Sprite1, Sprite2;
        public AnimatedImage[] FlameSprites;
        /// <summary>
        /// Both constructors start it at -1, but default tiles, such as the elements of a newly
        /// allocated array, hold 0.
        /// </summary>
        public int occupant; // Number of the slot that's occupying it. 
        public RougePuzzleEvent Event; // An event that occurs when the Rouge reaches this tile

        /// <summary>
        /// Flame wall spouts, rotation and pillar type are not parameters: spouts and flame sprites
        /// start null, rotation is off at 0, the pillar is None and ButtonChange is false.
        /// </summary>
        public RougePuzzleMapTileData(bool isFloor, RougeMapTileType typeOfTile, ButtonSwitchToggle bst, ButtonSwitchToggleState bsts, RougePuzzleColor colorOfTile,
                                      bool spikesAreDeadly, bool vineIsTripped, int crumble, FlameType flameType, bool flameWallUp, ColorChangeTileColor coc, AnimatedImage sprite1, AnimatedImage sprite2,
                                      RougePuzzleEvent rpEvent)
        {
            Floor = isFloor;
            Type = typeOfTile;
            BST = bst;
            BSTS = bsts;
            ButtonChange = false;
            TileColor = colorOfTile;
            SpikesDeadly = spikesAreDeadly;
            VineTripped = vineIsTripped;
            CrumbleLevel = crumble;
            TypeOfFlameWall = flameType;
            FlameActive = flameWallUp;
            FlameWallSpouts = null;
            FlameWallRotating = false;
            FlameRotateTo = 0f;
            TypeOfFlamePillar = FlamePillarType.None;
            ColorChangeColor = coc;
            Sprite1 = sprite1;
            Sprite2 = sprite2;
            FlameSprites = null;
            Event = rpEvent;
            occupant = -1;
        }
        /// <summary>
        /// Same as the full constructor, with no tile event.
        /// </summary>
        public RougePuzzleMapTileData(bool isFloor, RougeMapTileType typeOfTile, ButtonSwitchToggle bst, ButtonSwitchToggleState bsts, RougePuzzleColor colorOfTile,
                                      bool spikesAreDeadly, bool vineIsTripped, int crumble, FlameType flameType, bool flameWallUp, ColorChangeTileColor coc, AnimatedImage sprite1, AnimatedImage sprite2)
            : this(isFloor, typeOfTile, bst, bsts, colorOfTile, spikesAreDeadly, vineIsTripped, crumble, flameType, flameWallUp, coc, sprite1, sprite2, null)
        {
        }
    }

    public class RougePuzzleMap : MRPGObject
    {
        /// <summary>
        /// Private array allocated to tileCount's size in the constructor, separate from the
        /// caller's grid held in Tile.
        /// </summary>
        RougePuzzleMapTileData[,] tile;
        SVector2 tileCount;
        TileMap tileMap;
        /// <summary>
        /// Refers to the caller's array itself, so edits made through either reference show up in
        /// both.
        /// </summary>
        public RougePuzzleMapTileData[,] Tile;


        public SVector2 TileCount
        {
            get { return tileCount; }
        }

        public TileMap SpriteMap
        {
            get { return tileMap; }
            set { tileMap = value; }
        }

        /// <summary>
        /// numberOfTiles becomes TileCount; Initialize runs last so Owner is set before the map
        /// registers and gets its ID.
        /// </summary>
        public RougePuzzleMap(Scene s, SVector2 numberOfTiles, RougePuzzleMapTileData[,] tiles, TileMap map)
        {
            Owner = s;
            tileCount = numberOfTiles;
            tile = new RougePuzzleMapTileData[tileCount.X, tileCount.Y];
            Tile = tiles;
            tileMap = map;

            Initialize();
        }

        /// <summary>
        /// Empty: the map has no per-frame logic of its own.
        /// </summary>
        public override void Process()
        {
            
        }
    }
}
