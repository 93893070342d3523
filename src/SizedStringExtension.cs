/*
 * Shortens a number for display by dividing it by 1000 per unit step while it has more than size
 * integer digits, then rounding to whatever digits remain.
 */
using System;

namespace AssemblyCSharp
{
    public static class SizedStringExtension
    {
        static readonly string[] units = { "", "K", "M", "G", "T", "P", "E" };

        // Keeps at most `size` digits, moving to the next thousands unit when needed: 1200 -> "1.2K".
        public static string SizedString(this double value, int size)
        {
            int unit = 0;
            while (Math.Abs(value) >= Math.Pow(10, size) && unit < units.Length - 1)
            {
                value /= 1000;
                unit++;
            }
            // Example, size 3: 1234567 becomes 1.234567 with unit M. That is one integer digit and
            // two decimals, giving "1.23M".
            int intDigits = Math.Abs(value) < 10 ? 1 : (int)Math.Log10(Math.Abs(value)) + 1;
            int decimals = Math.Max(0, size - intDigits);
            return Math.Round(value, decimals).ToString("0." + new string('#', decimals)) + units[unit];
        }
    }
}
