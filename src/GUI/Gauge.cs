/*
 * Abstract base for gauges that keeps an integer current value between a minimum and a maximum.
 * Writes through Current and AlterCurrentValue are clamped, while the Change methods alter only
 * the bounds and leave current as it is until the next write.
 */
using Microsoft.Xna.Framework.Graphics;

namespace MRPG.GUI
{
    public abstract class Gauge : MRPGDrawableObject
    {
        #region Fields

        protected int minimum;
        protected int maximum;
        protected int current;

        #endregion Fields

        #region Constructors

        protected Gauge() : base()
        { }

        #endregion Constructors

        #region Accessors

        public int Maximum
        {
            get { return maximum; }
        }

        public int Minimum
        {
            get { return minimum; }
        }

        /// <summary>
        /// Clamps to the maximum first and then the minimum, so if the minimum exceeds the maximum
        /// the result is the minimum. Example: min 0, max 10, setting 14 gives 10 and setting -3
        /// gives 0.
        /// </summary>
        public int Current
        {
            get { return current; }
            set
            {
                current = value;
                if (current >= maximum)
                {
                    current = maximum;
                }
                if (current <= minimum)
                {
                    current = minimum;
                }
            }

            
        }
        /// <summary>
        /// Ratio of current to maximum, ignoring the minimum: current 25 with maximum 100 gives
        /// 0.25. A maximum of 0 yields infinity or NaN from float division.
        /// </summary>
        public float Percent
        {
            get { return (float)current / (float)maximum; }
        }
        #endregion Accessors

        #region Methods
        

        public void AlterCurrentValue(int amountToAlterBy)
        {
            Current = current + amountToAlterBy;
        }
        public void ChangeGaugeMinimumMaximum(int min, int max)
        {
            maximum = max;
            minimum = min;
        }
        public void ChangeGaugeMaximum(int max)
        {
            maximum = max;
        }
        public void ChangeGaugeMinimum(int min)
        {
            minimum = min;
        }

        #endregion Methods

    }   //  End of the Gauge Class
}
