using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace MRPG
{
    public static class Operators
    {
        #region C# Operator Overloading
        /// <summary>
        /// Average the 2nd color with the instance to get a new Blended Color.
        /// </summary>
        /// <param name="instance1">The first color to use in the Average Blend</param>
        /// <param name="instance2">The second color to use in the Average Blend</param>
        /// <returns>Results in a new Average Blend</returns>
        public static Color AverageColor(Color instance1, Color instance2)
        {
            Vector4 colorVector = instance1.ToVector4();
            Vector4 secondColorVector = instance2.ToVector4();
            // Alpha is averaged along with RGB, so red (255,0,0,255) and blue (0,0,255,255) give
            // about (128,0,128,255).
            Vector4 averageColor = colorVector + secondColorVector;
            averageColor /= 2;
            Color blendColor = new Color(averageColor);
            return blendColor;
        }
        /// <summary>
        /// Scales RGB by colorPercent and alpha separately by alphaPercent; the float constructor
        /// clamps each channel to 0..1, so factors above 1 saturate at 255.
        /// </summary>
        public static Color PercentColor(Color instance, float colorPercent, float alphaPercent)
        {
            Vector4 colorVector = instance.ToVector4();
            colorVector.X *= colorPercent;
            colorVector.Y *= colorPercent;
            colorVector.Z *= colorPercent;
            colorVector.W *= alphaPercent;
            Color blendColor = new Color(colorVector.X, colorVector.Y, colorVector.Z, colorVector.W);
            return blendColor;
        }
        /// <summary>
        /// Same scaling but alpha keeps its value; 0.5 on (200,100,50) gives about (100,50,25).
        /// </summary>
        public static Color PercentColor(Color instance, float colorPercent)
        {
            Vector4 colorVector = instance.ToVector4();
            colorVector.X *= colorPercent;
            colorVector.Y *= colorPercent;
            colorVector.Z *= colorPercent;
            Color blendColor = new Color(colorVector);
            return blendColor;
        }
        #endregion
    }
}
