/*
 * Draws textured sprites for a scene. SortMRPGDrawableObjectLayer orders drawable objects by
 * ascending Layer. Image draws a whole texture as a single frame. AnimatedImage runs its effects
 * and asks its Animate for a sheet frame index on each Process call, caching it in frameToDraw.
 * Draw only reads that cached index, so frames advance only when Process runs.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MRPG
{
    /// <summary>
    /// Comparer to sort all the MRPGDrawableObjects' layer values
    /// </summary>
    public class SortMRPGDrawableObjectLayer : IComparer<MRPGDrawableObject>
    {
        /// <summary>
        /// Compares the two layers of a and b
        /// </summary>
        public int Compare(MRPGDrawableObject a, MRPGDrawableObject b)
        {
            // For example, layers 2 and 5 give -1, so the lower layer sorts first; equal layers
            // return 0.
            if (a.Layer > b.Layer) return 1;
            if (a.Layer < b.Layer) return -1;
            else return 0;
        }
    }

    /// <summary>
    /// This is the image class which does no animation, it just draws an image without animation overhead
    /// </summary>
    public class Image : MRPGDrawableObject
    {
        public Color ImageColor
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public Image(Scene s, string image, Vector2 pos, float rot, Vector2 size)
        {
            this.Owner = s;
            // A 1x1 sheet makes the whole texture frame 0, which is the frame Draw always uses.
            sprite = new SpriteSheet(Owner.LoadTexture(image), new SVector2(1, 1));
            position = pos;
            rotation = rot;
            scale = size;
            color = Color.White;
            visibility = 1f;
            visible = true;
            InitializeDraw();
        }
        public override void Process()
        {
            foreach (ImageEffect ie in Effects)
            {
                ie.Process();
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
            {
                // Multiplying the color by visibility scales every channel, alpha included, so a
                // visibility of 0.5 halves the tint and 0 draws nothing.
                sprite.Draw(spriteBatch, 0, position + PositionAdjust, color * visibility, rotation, scale);
            }
        }
        public override void PreRender()
        {

        }
    }
    /// <summary>
    /// This is the animated image class which inherits a full animation object and therefore can animate 
    /// </summary>
    public class AnimatedImage : MRPGDrawableObject
    {
        public Animate Animation;
        private int frameToDraw;
        public Vector2 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }
        public Vector2 Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }
        public Color ImageColor
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }
        public int CurrentFrame
        {
            get
            {
                return frameToDraw;
            }
        }

        public AnimatedImage(Scene s, string image, Vector2 pos, float rot, Vector2 size, SVector2 framesOnSheet, int[][] animations, int fps, bool startOnCreation)
        {
            this.Owner = s;
            sprite = new SpriteSheet(Owner.LoadTexture(image), framesOnSheet);
            position = pos;
            rotation = rot;
            scale = size;
            visibility = 1f;
            visible = true;
            color = Color.White;
            // With pauseAtEnd false the animation loops instead of stopping on its last frame;
            // animation entries are sheet indices counted left to right, then down.
            Animation = new Animate(animations, fps, false);
            if (startOnCreation)
            {
                // Without this call the animation does not run, and AnimateSprite keeps returning
                // the first frame of set 0.
                Animation.Play(0, true);
            }
            InitializeDraw();
        }
        public override void Process()
        {
            foreach (ImageEffect ie in Effects)
            {
                ie.Process();
            }
            // AnimateSprite counts Process calls. With fps 10, countTo is 100 / 10 = 10, so the
            // frame steps once every 10 calls.
            frameToDraw = Animation.AnimateSprite();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
            {
                sprite.Draw(spriteBatch, frameToDraw, position + PositionAdjust, color * visibility, rotation, scale);
            }
        }
        public override void PreRender()
        {

        }

        /// <summary>
        /// The value only lasts until the next Process, which overwrites frameToDraw with
        /// Animation's result.
        /// </summary>
        public void ChangeCurrentFrame(int frameToChangeTo)
        {
            frameToDraw = frameToChangeTo;
        }
    }
}
