using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace MRPG 
{
    /// <summary>
    /// Serves as a way to dynamically load a map tile
    /// </summary>
    public class TileMap : MRPGDrawableObject
    {

        #region Variables

        //The sprite sheet used
        private SpriteSheet sprite;

        //The type of tile used
        private TileMapTileType tileType;

        //The tiles used (represented by their ints in the sprite sheet)
        private int[,] tileImage;

        //The count of tiles in the sprite sheet
        private SVector2 tileCount;

        //The size of the tilemap
        private SVector2 tileMapSize;

        //To see if any tiles will change visibility
        private bool changeVisibility;

        //To see if tiles are visible
        private bool[,] tileVisible;

        //To see if tiles are visible and how visible they are
        private float[,] tileVisibility;

        //To see if any tiles are changing visibility
        private bool changeTileVisibility;

        //To change the speed at which visibility changes
        private float[,] tileVisibilityChangeSpeed;

        //To make tiles fade to a certain visibility
        private float[,] tileVisibilityChangeTo;

        //Variables to help position the tilemap
        private Vector2 position;
        /// <summary>
        /// Scale spaces the tile centres apart and is also passed to sprite.Draw, so it sizes each
        /// tile as well.
        /// </summary>
        private Vector2 scale;

        //The positions of all tiles
        private Vector2[,] tilePosition;

        #endregion

        #region Accessors and Mutators

        /// <summary>
        /// The x size of tiles in the sprite sheet
        /// </summary>
        public int TileSizeX
        {
            // Size of one tile in sprite-sheet pixels, before scale is applied.
            get { return sprite.ImageTileSize.X; }
        }

        /// <summary>
        /// The y size of tiles in the sprite sheet
        /// </summary>
        public int TileSizeY
        {
            get { return sprite.ImageTileSize.Y; }
        }

        /// <summary>
        /// The image of the tiles
        /// </summary>
        public int[,] TileImage
        {
            // This is the caller's array, stored as given, so changes from either side show in the
            // other.
            get { return tileImage; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a TileMap object
        /// </summary>
        /// <param name="s">The scene the tilemap is in</param>
        /// <param name="image">The image the sprite uses</param>
        /// <param name="pos">The position of the map</param>
        /// <param name="spriteSheetTileCount">The count of tiles in the spritesheet</param>
        /// <param name="tileMapTileCount">The count of tiles in the tile map</param>
        /// <param name="tiles">The tile numbers of the map</param>
        public TileMap(Scene s, string image, Vector2 pos, SVector2 spriteSheetTileCount, SVector2 tileMapTileCount, int[,] tiles)
        {
            Owner = s;

            sprite = new SpriteSheet(Owner.LoadTexture(image), spriteSheetTileCount);

            tileType = TileMapTileType.Square;

            position = pos;

            tileCount = tileMapTileCount;

            // Stored by reference and read as [x, y]. Draw throws IndexOutOfRangeException unless
            // it covers tileCount in both dimensions.
            tileImage = tiles;

            visible = true;
            visibility = 1;

            changeTileVisibility = false;

            tileVisible = new bool[tileCount.X, tileCount.Y];
            tileVisibility = new float[tileCount.X, tileCount.Y];
            tileVisibilityChangeSpeed = new float[tileCount.X, tileCount.Y];
            tileVisibilityChangeTo = new float[tileCount.X, tileCount.Y];
            scale = Vector2.One;

            
                // Whole footprint in screen pixels. For example, 10 tiles of 32 at scale 1 give
                // 320.
                float width = (sprite.ImageTileSize.X * tileCount.X) * scale.X;
                float height = (sprite.ImageTileSize.Y * tileCount.Y) * scale.Y;
                float tileWidth = (sprite.ImageTileSize.X) * scale.X;
                float tileHeight = (sprite.ImageTileSize.Y) * scale.Y;

                // Truncated to whole pixels. Tile positions below halve this with integer
                // division.
                tileMapSize = new SVector2((int)width, (int)height);
                tilePosition = new Vector2[tileMapSize.X, tileMapSize.Y];

                // The order of this loop makes no difference: every tile gets its own position and
                // starts fully visible.
                for (int y = tileCount.Y - 1; y >= 0; y--)
                    for (int x = tileCount.X - 1; x >= 0; x--)
                    {
                        // Position is the centre of the map, and each entry is a tile centre. With
                        // position.X 400, width 320 and tileWidth 32, X is 400 - 160 + 32x + 16,
                        // so tile 0 sits at 256 and tile 9 at 544. An odd width such as 321 still
                        // halves to 160.
                        float X = position.X;
                        X -= tileMapSize.X / 2;
                        X += tileWidth * x;
                        X += tileWidth / 2;

                        float Y = position.Y;
                        Y -= tileMapSize.Y / 2;
                        Y += tileHeight * y;
                        Y += tileHeight / 2;

                        tilePosition[x, y] = new Vector2(X, Y);

                        tileVisible[x, y] = true;
                        tileVisibility[x, y] = 1;
                    }
            
               

            InitializeDraw();
        }

        /// <summary>
        /// Initializes a TileMap object
        /// </summary>
        /// <param name="s">The scene the tilemap is in</param>
        /// <param name="image">The image the sprite uses</param>
        /// <param name="pos">The position of the map</param>
        /// <param name="spriteSheetTileCount">The count of tiles in the spritesheet</param>
        /// <param name="tileMapTileCount">The count of tiles in the tile map</param>
        /// <param name="tiles">The tile numbers of the map</param>
        /// <param name="customScale">The scale of the tilemap</param>
        public TileMap(Scene s, string image, Vector2 pos, SVector2 spriteSheetTileCount, SVector2 tileMapTileCount, int[,] tiles, Vector2 customScale)
        {
            Owner = s;

            sprite = new SpriteSheet(Owner.LoadTexture(image), spriteSheetTileCount);

            tileType = TileMapTileType.Square;

            position = pos;

            tileCount = tileMapTileCount;

            tileImage = tiles;

            visible = true;
            visibility = 1;

            changeTileVisibility = false;

            tileVisible = new bool[tileCount.X, tileCount.Y];
            tileVisibility = new float[tileCount.X, tileCount.Y];
            tileVisibilityChangeSpeed = new float[tileCount.X, tileCount.Y];
            tileVisibilityChangeTo = new float[tileCount.X, tileCount.Y];
            // The only difference from the other constructor. The rest must stay in step with it.
            scale = customScale;


            // Example: 32-pixel tiles at scale 2 give tileWidth 64, so the centres are 64 apart.
            float width = (sprite.ImageTileSize.X * tileCount.X) * scale.X;
            float height = (sprite.ImageTileSize.Y * tileCount.Y) * scale.Y;
            float tileWidth = (sprite.ImageTileSize.X) * scale.X;
            float tileHeight = (sprite.ImageTileSize.Y) * scale.Y;

            tileMapSize = new SVector2((int)width, (int)height);
            tilePosition = new Vector2[tileMapSize.X, tileMapSize.Y];

            for (int y = tileCount.Y - 1; y >= 0; y--)
                for (int x = tileCount.X - 1; x >= 0; x--)
                {
                    float X = position.X;
                    X -= tileMapSize.X / 2;
                    X += tileWidth * x;
                    X += tileWidth / 2;

                    float Y = position.Y;
                    Y -= tileMapSize.Y / 2;
                    Y += tileHeight * y;
                    Y += tileHeight / 2;

                    tilePosition[x, y] = new Vector2(X, Y);

                    tileVisible[x, y] = true;
                    tileVisibility[x, y] = 1;
                }



            InitializeDraw();
        }

        #endregion

        #region Function Calls
        /// <summary>
        /// Controls the function of game components every tick.  This is separate from the update 
        /// code because it can be turned on and off at any time.  Because it is not essential to 
        /// continuing program flow, it should be carefully used, but it is useful for memory management
        /// as well as reducing the amount of checks the GPU needs to make every frame.
        /// </summary>
        public override void Process()
        {
            if (changeTileVisibility)
            {
                //Change the visibility of all tiles that dynamically change their visibility
                bool changesRemain = false;

                for (int x = 0; x < tileCount.X; x++)
                {
                    for (int y = 0; y < tileCount.Y; y++)
                    {
                        // Only a positive speed makes a fade run. Zero means idle, and a negative
                        // speed from FadeTile never advances.
                        if (tileVisibilityChangeSpeed[x, y] > 0)
                        {
                            // Set for any tile still fading at the start of this pass. The flag
                            // therefore clears one pass after the last fade ends.
                            changesRemain = true;

                            // Moves toward the target and clamps on arrival, so it never
                            // overshoots. Example: fading from 1 to 0.5 at 0.2 goes 0.8, 0.6, then
                            // 0.4 clamps to 0.5 and the tile stops after three passes.
                            if (tileVisibilityChangeTo[x, y] >= tileVisibility[x, y])
                            {
                                tileVisibility[x, y] += tileVisibilityChangeSpeed[x, y];

                                if (tileVisibility[x, y] >= tileVisibilityChangeTo[x, y])
                                {
                                    tileVisibility[x, y] = tileVisibilityChangeTo[x, y];
                                    // A zero speed marks the tile as finished.
                                    tileVisibilityChangeSpeed[x, y] = 0;
                                }
                            }
                            else
                            {
                                tileVisibility[x, y] -= tileVisibilityChangeSpeed[x, y];
                                if (tileVisibility[x, y] <= tileVisibilityChangeTo[x, y])
                                {
                                    tileVisibility[x, y] = tileVisibilityChangeTo[x, y];
                                    tileVisibilityChangeSpeed[x, y] = 0;
                                }
                            }
                        }
                    }
                }

                // Once this is false, Process skips the whole grid until FadeTile is called again.
                if (!changesRemain)
                    changeTileVisibility = false;
            }
        }

        /// <summary>
        /// Draws the tile map object.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch used to draw.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
            {
                // Drawn from the last row and column back to [0, 0], so tile [0, 0] is drawn last.
                for (int y = tileCount.Y - 1; y >= 0; y--)
                {
                    for(int x = tileCount.X - 1; x >= 0; x--)
                    {
                        // Per-tile fade and whole-map visibility multiply. Both 0.5 draw at a
                        // quarter strength.
                        sprite.Draw(spriteBatch, tileImage[x, y], tilePosition[x, y], Color.White * tileVisibility[x, y] * visibility, 0, scale);
                    }
                }
            }
        }

        /// <summary>
        /// Codes extra details to make the object appear properly on the 
        /// Draw() function
        /// </summary>
        public override void PreRender()
        {
        }

        /// <summary>
        /// Changes the tile at the position to a different tile image.
        /// </summary>
        /// <param name="tileToChange">The tile to change.</param>
        /// <param name="tileToChangeTo">The tile to change it to.</param>
        public void ChangeTile(SVector2 tileToChange, int tileToChangeTo)
        {
            // Not bounds-checked. A coordinate outside the array throws IndexOutOfRangeException.
            tileImage[tileToChange.X, tileToChange.Y] = tileToChangeTo;
        }

        /// <summary>
        /// Makes a tile fade to a certain visibility
        /// </summary>
        /// <param name="tileToFade">The visibility of the tile to change</param>
        /// <param name="fadeTo">The visibility to fade to</param>
        /// <param name="fadeSpeed">The speed at which the tile fades</param>
        public void FadeTile(SVector2 tileToFade, float fadeTo, float fadeSpeed)
        {
            // Replaces any running fade on this tile, which restarts from its current visibility.
            // fadeTo is not clamped to 0..1.
            tileVisibilityChangeTo[tileToFade.X, tileToFade.Y] = fadeTo;
            tileVisibilityChangeSpeed[tileToFade.X, tileToFade.Y] = fadeSpeed;

            // Wakes the fade pass in Process, which runs each tick until no tile has a positive
            // speed.
            changeTileVisibility = true;
        }
        #endregion
    }



}
