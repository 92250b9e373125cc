using System;
using Microsoft.Xna.Framework;

namespace MRPG
{
    /// <summary>
    /// Integer 3D counterpart of SVector2 with constructors, a many-value comparison and string
    /// forms, but no arithmetic operators of its own.
    /// </summary>
    public struct SVector3
    {
        int x;
        int y;
        int z;

        public int X { get { return x; } set { x = value; } }
        public int Y { get { return y; } set { y = value; } }
        public int Z { get { return z; } set { z = value; } }

        public SVector3(int thisX, int thisY, int thisZ)
        {
            x = thisX;
            y = thisY;
            z = thisZ;
        }
        /// <summary>
        /// Constructors given only X and Y, or an SVector2 without a Z, set Z to 0, so (1,2)
        /// becomes (1,2,0).
        /// </summary>
        public SVector3(int thisX, int thisY)
        {
            x = thisX;
            y = thisY;
            z = 0;
        }
        public SVector3(int thisXYZ)
        {
            x = thisXYZ;
            y = thisXYZ;
            z = thisXYZ;
        }
        public SVector3(SVector3 sv3)
        {
            x = sv3.X;
            y = sv3.Y;
            z = sv3.Z;
        }
        public SVector3(SVector2 sv2)
        {
            x = sv2.X;
            y = sv2.Y;
            z = 0;
        }
        public SVector3(SVector2 sv2, int thisZ)
        {
            x = sv2.X;
            y = sv2.Y;
            z = thisZ;
        }

        public SVector3 Zero() { return new SVector3(0); }
        public SVector3 One() { return new SVector3(1); }
        /// <summary>
        /// Compares all Vectors against each other
        /// </summary>
        /// <param name="sv3">Array of SVector3 to compare</param>
        /// <returns>True if all vectors match, otherwise false</returns>
        public static bool Equals(params SVector3[] sv3)
        {
            // Empty or single-element input returns true; all pairs are checked, and a null array
            // throws on Length.
            bool finishedBool = true;

            int lengthValue = sv3.Length;
            for (int i = 0; i < lengthValue; i++)
            {
                for (int j = 0; j < lengthValue; j++)
                {
                    if (sv3[i].X != sv3[j].X || sv3[i].Y != sv3[j].Y || sv3[i].Z != sv3[j].Z)
                    {
                        finishedBool = false;
                    }
                }
            }
            return finishedBool;
        }
        /// <summary>
        /// Converts to a String - formatted: 0 1 0
        /// </summary>
        /// <param name="sv3">Vector to be converted into a String</param>
        /// <returns>A formatted String - formatted: 0 1 0</returns>
        public static string ToString(SVector3 sv3)
        {
            string finishedString = string.Empty;

            // Space-separated form, e.g. (1,2,3) gives "1 2 3".
            finishedString = (sv3.x.ToString() + ' ' + sv3.y.ToString() + ' ' + sv3.z.ToString());

            return finishedString;
        }
        /// <summary>
        /// Converts to a formatted String based on the formatting value selected
        /// </summary>
        /// <param name="sv3">Vector to be converted into a String</param>
        /// <returns>A formatted String</returns>
        public static string ToStringFormat(SVector3 sv3, SVectorFormatTypes format)
        {
            string finishedString = string.Empty;

            switch (format)
            {
                case SVectorFormatTypes.Box:
                    finishedString = '[' + sv3.x.ToString() + ", " + sv3.y.ToString() + ", "+sv3.z.ToString() + ']';
                    break;
                case SVectorFormatTypes.Comma:
                    finishedString = sv3.x.ToString() + ", " + sv3.y.ToString() + ", " + sv3.z.ToString();
                    break;
                // Formats other than Box and Comma use the space-separated form; Box gives "[1, 2,
                // 3]" and Comma gives "1, 2, 3".
                default:
                    finishedString = ToString(sv3);
                    break;
            }

            return finishedString;
        }
    }
}
