/*
 * Fades a dialogue picture toward a target opacity. Callers set visibilitySet, and optionally
 * visibilitySpeed. Each Process call moves visibility one step toward that target. Draw applies
 * the result by multiplying the tint.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MRPG.Dialogue
{
    public class DialogueSceneObject : MRPGDrawableObject
    {
        /// <summary>
        /// Target opacity that Process walks visibility toward. It starts equal to visibility, so
        /// nothing animates until a caller changes it.
        /// </summary>
        public float visibilitySet;
        /// <summary>
        /// Amount visibility changes per Process call. At the default 0.01, a full fade from 1 to 0
        /// takes 100 calls.
        /// </summary>
        public float visibilitySpeed;


        private DialogueController Controller;

        public DialogueSceneObject(Scene s, DialogueController cont, string image, Vector2 pos, float rot, Vector2 size, int lay)
        {
            Owner = s;
            Controller = cont;

            sprite = new SpriteSheet(Owner.LoadTexture(image), new SVector2(1, 1));

            position = pos;
            rotation = rot;
            scale = size;
            visibility = 1f;
            visible = true;
            color = Color.White;
            layer = lay;

            visibilitySet = 1f;
            visibilitySpeed = 0.01f;

            InitializeDraw();
        }

        public override void Process()
        {
            if (visibility != visibilitySet)
            {
                if (visibility > visibilitySet)
                {
                    visibility -= visibilitySpeed;
                    // Overshoot clamp: stepping from 0.5 toward 0 by 0.2 gives 0.3, then 0.1, then
                    // -0.1. That last value is snapped to 0, so the inequality test above stops
                    // the animation on the next call.
                    if (visibility <= visibilitySet)
                    {
                        visibility = 0 + visibilitySet;
                    }
                }
                else if (visibility < visibilitySet)
                {
                    visibility += visibilitySpeed;
                    if (visibility >= visibilitySet)
                    {
                        visibility = 0 + visibilitySet;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Multiplying the tint by visibility is what makes the fade show.
            if (visible == true)
            {
                (sprite).Draw(spriteBatch, 0, position, color * visibility, rotation, scale);
            }
        }

        public override void PreRender()
        {
        }
    }
}
