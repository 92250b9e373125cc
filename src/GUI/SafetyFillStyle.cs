using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;


namespace MRPG.GUI
{
    public class SafetyFillStyle
    {
        public List<int> Percent_Above;

        /// <summary>
        /// A function that determines the style to use based upon a percentage and a List of percent restraints.
        /// </summary>
        /// <param name="percent">The percentage (as a float from 0.00 to 1.00) to evaluate.</param>
        /// <returns>An integer saying which style to use.</returns>
        public int StyleToUse(float percent)
        {
            // This counts the thresholds the percent is below, so the style rises as the gauge
            // empties. With thresholds 50 and 25, 0.3 gives 1 and 0.1 gives 2. List order does not
            // matter.
            int s = 0;
            for (int i = 0; i <= Percent_Above.Count - 1; i++)
                if (percent * 100 < Percent_Above[i])
                    s++;

            return s;
        }

        /// <summary>
        /// A function that determines the style to use based upon a percentage and a List of percent restraints.
        /// </summary>
        /// <param name="percent">The percentage (as an integer from 0 to 100) to evaluate.</param>
        /// <returns>An integer saying which style to use.</returns>
        public int StyleToUse(int percent)
        {
            return Percent_Above.Count(above => percent < above);
        }
    }
}
