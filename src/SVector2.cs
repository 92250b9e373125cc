/*
 * A mutable integer 2D vector struct with component-wise arithmetic, equality operators and text
 * formatting. Other code builds it for sprite-sheet frame counts, as in new SVector2(1). The
 * static Equals checks whether a whole set of vectors agree, and ToStringFormat picks one of three
 * text layouts.
 */
using System;
using Microsoft.Xna.Framework;

namespace MRPG
{
    public struct SVector2
    {
        int x;
        int y;

        public int X { get { return x; } set { x = value; } }
        public int Y { get { return y; } set { y = value; } }
        
        public SVector2(int thisX, int thisY){
            x = thisX;
            y = thisY;
        }
        /// <summary>
        /// Sets both components to the same value, so new SVector2(1) is (1, 1).
        /// </summary>
        public SVector2(int thisXY)
        {
            x = thisXY;
            y = thisXY;
        }
        public SVector2(SVector2 sv2) {
            x = sv2.X;
            y = sv2.Y;
        }
        /// <summary>
        /// These are instance methods, so they need an existing value to be called on; the
        /// receiver's components are ignored.
        /// </summary>
        public SVector2 Zero() { return new SVector2(0); }
        public SVector2 One() { return new SVector2(1); }
        /// <summary>
        /// Compares all Vectors against each other
        /// </summary>
        /// <param name="sv2">Array of SVector2 to compare</param>
        /// <returns>True if all vectors match, otherwise false</returns>
        public static bool Equals(params SVector2[] sv2) {
            // Compares every pair, including each vector with itself. An empty or one-element
            // argument list returns true.
            bool finishedBool = true;

            int lengthValue = sv2.Length;
            for (int i = 0; i < lengthValue; i++)
            {
                for (int j = 0; j < lengthValue; j++)
                {
                    if (sv2[i].X != sv2[j].X || sv2[i].Y != sv2[j].Y)
                    {
                        finishedBool = false;
                    }
                }
            }
            return finishedBool;
        }
        /// <summary>
        /// Converts to a String - formatted: 0 1
        /// </summary>
        /// <param name="sv2">Vector to be converted into a String</param>
        /// <returns>A formatted String - formatted: 0 1</returns>
        public static string ToString(SVector2 sv2) {
            string finishedString = string.Empty;

            // Adding a char to a string concatenates it, giving for example "3 4".
            finishedString = (sv2.x.ToString()+' '+sv2.y.ToString());

            return finishedString;
        }
        /// <summary>
        /// Converts to a formatted String based on the formatting value selected
        /// </summary>
        /// <param name="sv2">Vector to be converted into a String</param>
        /// <returns>A formatted String</returns>
        public static string ToStringFormat(SVector2 sv2,SVectorFormatTypes format)
        {
            string finishedString = string.Empty;

            // Box gives "[3, 4]" and Comma gives "3, 4". Any other value falls back to the
            // space-separated form.
            switch (format)
            {
                case SVectorFormatTypes.Box:
                    finishedString = '[' + sv2.x.ToString() + ", " + sv2.y.ToString() + ']';
                    break;
                case SVectorFormatTypes.Comma:
                    finishedString = sv2.x.ToString() + ", " + sv2.y.ToString();
                    break;
                default:
                    finishedString = ToString(sv2);
                    break;
            }

            return finishedString;
        }

        //Overload Operators:
        public static SVector2 operator +(SVector2 instance1, SVector2 instance2) {
            return new SVector2(instance1.x + instance2.x, instance1.y + instance2.y);
        }
        /// <summary>
        /// Adds both components to the integer, so 5 + (2, 3) gives 10, an int rather than a
        /// vector.
        /// </summary>
        public static int operator +(int instance, SVector2 sv2Instance)
        {
            int finishedValue = instance + sv2Instance.x +sv2Instance.y;
            return finishedValue;
        }
        public static SVector2 operator -(SVector2 instance1, SVector2 instance2)
        {
            return new SVector2(instance1.x - instance2.x, instance1.y - instance2.y);
        }
        public static SVector2 operator *(SVector2 instance1, SVector2 instance2)
        {
            // Component-wise product, not a dot product: (2, 3) * (4, 5) is (8, 15).
            return new SVector2(instance1.x * instance2.x, instance1.y * instance2.y);
        }
        public static SVector2 operator *(SVector2 instance1, int multiple)
        {
            // Scales both components: (2, 3) * 4 is (8, 12).
            return new SVector2(instance1.x * multiple, instance1.y * multiple);
        }
        public static bool operator ==(SVector2 instance1, SVector2 instance2)
        {
            if (Object.ReferenceEquals(instance1, instance2))
            {
                return true;
            }
            else
            {
                return (instance1.x == instance2.x && instance1.y == instance2.y);
            }
        }
        public static bool operator !=(SVector2 instance1, SVector2 instance2)
        {
            return !(instance1 == instance2);
        }
        public override bool Equals(object obj)
        {
 	        return base.Equals(obj);
        }
        public override int GetHashCode()
        {
 	        return base.GetHashCode();
        }
        public override string ToString()
        {
            // Gives the same text as the Box format of ToStringFormat.
            return "[" + x + ", " + y + "]";
        }
    }
}
