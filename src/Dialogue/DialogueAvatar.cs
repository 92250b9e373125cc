/*
 * Shows a dialogue portrait that fades its brightness toward a target value and draws at its
 * position plus an extra offset. Callers set brightnessSet and moveToPosition. Each Process call
 * moves the current brightness one fixed step toward the target, rebuilds the tint, and runs the
 * attached image effects. Draw renders the portrait only while it is visible.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MRPG.Dialogue
{
    public class DialogueAvatar: MRPGDrawableObject
    {
        /// <summary>
        /// Offset added to position at draw time, so the portrait can be shifted without changing
        /// its base position.
        /// </summary>
        public Vector2 moveToPosition;
        public float brightnessSet;
        private float currentBrightness { get; set; }
        /// <summary>
        /// Brightness change per Process call. Going from 1 to 0.5 at 0.01 takes 50 calls, then the
        /// value snaps onto the target.
        /// </summary>
        private float brightnessSpeed;
        private Animate animation { get; set; }
        private bool animated { get; set; }
        public DialogueAvatar(Scene s,
            string image,
            Vector2 pos,
            int lay)
        {
            Owner = s;
            sprite = new SpriteSheet(Owner.LoadTexture(image), new SVector2(1));
            position = pos;
            rotation = 0;
            scale = Vector2.One;
            color = Microsoft.Xna.Framework.Color.White;
            visibility = 1;
            // Starts hidden, so Draw does nothing until visible is set.
            visible = false;
            layer = lay;
            moveToPosition = new Vector2(0, 0);
            brightnessSet = 1;
            currentBrightness = 1;
            brightnessSpeed = 0.01f;
            animated = false;
            InitializeDraw();
        }
        public override void Process()
        {
            //change brightness
            if (currentBrightness != brightnessSet)
            {
                if (currentBrightness < brightnessSet)
                {
                    currentBrightness += brightnessSpeed;
                    // An overshoot is clamped onto the target, so the inequality check above stops
                    // firing once the target is reached.
                    if (currentBrightness >= brightnessSet)
                    {
                        currentBrightness = 0 + brightnessSet;
                    }
                }
                else if (currentBrightness > brightnessSet)
                {
                    currentBrightness -= brightnessSpeed;
                    if (currentBrightness <= brightnessSet)
                    {
                        currentBrightness = 0 + brightnessSet;
                    }
                }
                // Scales white by the brightness, so 0.5 gives mid grey. This two-argument
                // PercentColor leaves alpha untouched.
                color = Operators.PercentColor(Color.White, currentBrightness);
            }
            //animated
            if (animated)
            {
                animation.AnimateSprite();
            }
            foreach (ImageEffect e in Effects)
            {
                e.Process();
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
            {
                sprite.Draw(spriteBatch,
                    0,
                    position + moveToPosition + PositionAdjust,
                    color * visibility,
                    0,
                    scale);
                    
            }
        }
        public override void PreRender()
        { }
    }
}
