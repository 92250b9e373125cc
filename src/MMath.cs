/*
 * Static helpers that turn a vector or degrees into radians and draw random integers and floats.
 * Each random call seeds its own Random from a new Guid.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace MRPG
{
    public static class MMath
    {
        /// <summary>
        /// Returns a float angle that is translated from a Vector2
        /// </summary>
        /// <param name="vector2">Vector2 that will be transformed into a float</param>
       
        public  static float GameAngleFromVector2(Vector2 vector2)
        {
            // Negated Atan2 of (-X, Y). For example, (0, 1) gives 0, and (1, 0) gives Atan2(-1, 0)
            // = -π/2, which is negated to π/2.
            return ((float)Math.Atan2(-vector2.X, vector2.Y) * -1);
        }
        public static float RotationFromDegrees(float rotation)
        {
            return rotation * (float)(Math.PI / 180);
        }

        public static int RandomInt()
        {
            // The first 8 hex digits of a fresh Guid seed a new Random on every call.
            Random rnd = new Random(int.Parse(Guid.NewGuid().ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));
            return rnd.Next();
        }

        public static int RandomInt(int minimum, int maximum)
        {
            Random rnd = new Random(int.Parse(Guid.NewGuid().ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));
            return rnd.Next(minimum, maximum);
        }

        public static float RandomFloat(int minimum, int maximum, int floatingPercision)
        {
            float precision = (float)Math.Pow(10, floatingPercision);
            // The bounds are scaled by 10^precision, an integer is drawn, and the result is scaled
            // back. Arguments 0, 1, 2 draw from 0..99 and return 0.00 to 0.99.
            float finishedFloat = RandomInt((int)(minimum * precision), (int)(maximum * precision)) / precision;
            return finishedFloat;
        }
    }
}
