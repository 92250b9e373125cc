/*
 * Splits one texture into a grid of equal tiles and draws a single tile by its index. Each
 * constructor works out either the tile size or the tile count from the other by integer division.
 * CreateTileSheetData then builds one source rectangle per tile in row-major order. Draw picks a
 * rectangle from that array and rotates and scales it about the tile's centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MRPG
{
    /// <summary>
    /// For Holding spritesheet information
    /// </summary>
    public class SpriteSheet
    {
        private Texture2D image;

        private SVector2 imageTileSize;

        private SVector2 imageSize;

        private SVector2 imageTileCount;

        private Rectangle[] sourceRectangles;

        /// <summary>
        /// The source spritesheet image
        /// </summary>
        public Texture2D SourceImage
        {
            get
            {
                return image;
            }
        }

        public SVector2 ImageTileSize
        {
            get
            {
                return imageTileSize;
            }
        }

        public Rectangle[] SourceRectangles
        {
            get
            {
                return sourceRectangles;
            }
        }

        public SpriteSheet(Texture2D spriteSheetTexture, int imageTileSizeWidth, int imageTileSizeHeight)
        {
            image = spriteSheetTexture;
            imageSize.X = image.Width;
            imageSize.Y = image.Height;
            imageTileSize.X = imageTileSizeWidth;
            imageTileSize.Y = imageTileSizeHeight;
            // Integer division drops partial tiles: a 100-pixel-wide image with 32-pixel tiles
            // gives 3 columns, and the last 4 pixels are never drawn.
            imageTileCount.X = imageSize.X / imageTileSize.X;
            imageTileCount.Y = imageSize.Y / imageTileSize.Y;
            CreateTileSheetData();
        }

        public SpriteSheet(Texture2D spriteSheetTexture, SVector2 tileCount)
        {
            image = spriteSheetTexture;
            imageSize.X = image.Width;
            imageSize.Y = image.Height;
            imageTileCount = tileCount;
            // Here the tile size is derived instead, rounding down; a zero count on either axis
            // makes this division throw.
            imageTileSize.X = imageSize.X / imageTileCount.X;
            imageTileSize.Y = imageSize.Y / imageTileCount.Y;
            CreateTileSheetData();
        }

        private void CreateTileSheetData()
        {
            // Index c runs across a whole row before moving down, so with 4 columns tile 5 sits at
            // column 1 of row 1.
            sourceRectangles = new Rectangle[imageTileCount.X * imageTileCount.Y];
            int c = 0;
            for (int i = 0; i < imageTileCount.Y; i++)
            {
                for (int j = 0; j < imageTileCount.X; j++)
                {
                    sourceRectangles[c] = new Rectangle(j * imageTileSize.X, i * imageTileSize.Y, imageTileSize.X, imageTileSize.Y);
                    c++;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, int imageTileToDraw, Vector2 position, Color color, float rotation, Vector2 scale)
        {
            // Rotation arrives in degrees and is converted by MMath; the origin is the tile's
            // centre, so position marks where that centre lands.
            spriteBatch.Draw(image, position, sourceRectangles[imageTileToDraw], color, MMath.RotationFromDegrees(rotation), new Vector2(imageTileSize.X / 2f, imageTileSize.Y / 2f), scale, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Destroys the spritesheet
        /// </summary>
        public void Delete()
        {
            SourceImage.Dispose();
        }
    }
}
