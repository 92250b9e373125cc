/*
 * Builds ImageEffect instances for the common effect types. Each builder packs its named arguments
 * into the generic ActionDirective slots in the positions its Process branch reads. Every effect
 * is created active, so it acts on the next Process call. Types without a builder here are made
 * with the ImageEffect constructor directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MRPG
{
    public static class ImageEffectCreator
    {
        public static ImageEffect ChangeLayerOnce(MRPGDrawableObject owner, int layerToChangeTo)
        {
            return new ImageEffect(owner, ImageEffectType.ChangeLayerOnce, true, false, layerToChangeTo, 0, 0, 0, 0, Vector2.Zero, "", Color.White);
        }

        /// <summary>
        /// fadeTime becomes the integer upper bound of the bounce, and fadeSpeed becomes the
        /// per-call step. The bounce starts at 0 heading down, which Process turns upward at once.
        /// </summary>
        public static ImageEffect PressStartFade(MRPGDrawableObject owner, int fadeTime, float fadeSpeed)
        {
            return new ImageEffect(owner,ImageEffectType.PressStartFade,true,false,fadeTime,0,fadeSpeed,0,0,Vector2.Zero,"",Color.White);
        }

        /// <summary>
        /// fadeOut picks the direction, fadeSpeed is the per-call change, and fadeTo is the opacity
        /// the owner stops at.
        /// </summary>
        public static ImageEffect LinearFade(MRPGDrawableObject owner, bool fadeOut, float fadeSpeed, float fadeTo)
        {
            return new ImageEffect(owner, ImageEffectType.LinearFade, true, fadeOut, 0, fadeSpeed, fadeTo, 0, 0, Vector2.Zero, "", Color.White);
        }

        public static ImageEffect LinearScale(MRPGDrawableObject owner, bool shrink, float scaleSpeed, float scaleTo)
        {
            return new ImageEffect(owner, ImageEffectType.LinearScale, true, shrink, 0, scaleSpeed, scaleTo, 0, 0, Vector2.Zero, "", Color.White);
        }

        /// <summary>
        /// startPosition is the starting phase in radians: 0 begins at the centre of the swing, and
        /// about 1.57 begins at its positive peak.
        /// </summary>
        public static ImageEffect PositionXWave(MRPGDrawableObject owner, float startPosition, float speed, float sizeOfWave)
        {
            return new ImageEffect(owner, ImageEffectType.PositionXWave, true, false, 0, startPosition, speed, sizeOfWave, 0, Vector2.Zero, "", Color.White);
        }

        public static ImageEffect PositionYWave(MRPGDrawableObject owner, float startPosition, float speed, float sizeOfWave)
        {
            return new ImageEffect(owner, ImageEffectType.PositionYWave, true, false, 0, startPosition, speed, sizeOfWave, 0, Vector2.Zero, "", Color.White);
        }

        /// <summary>
        /// Widens both bounds by one before storing them; ImageEffect later passes them to
        /// Random.Next as the lower and exclusive upper bound. Setting ActionDirectiveBool true
        /// arms the one-time pick.
        /// </summary>
        public static ImageEffect AnimationSingleRandom(MRPGDrawableObject owner, int minimumAnimationNumber, int maximumAnimationNumber)
        {
            minimumAnimationNumber--;
            maximumAnimationNumber++;

            return new ImageEffect(owner, ImageEffectType.AnimationSingleRandom, true, true, 0, minimumAnimationNumber, maximumAnimationNumber, 0, 0, Vector2.Zero, "", Color.White);
        }
    }
}
