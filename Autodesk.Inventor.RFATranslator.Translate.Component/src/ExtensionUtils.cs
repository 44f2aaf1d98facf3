/*
 * Extension methods that compare doubles against one absolute tolerance instead of exact equality,
 * so tiny rounding noise does not flip a test.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    public static class ExtensionUtils
    {
        /// <summary>
        /// The tolerance is absolute, not relative, and the bounds are strict: 5e-7 counts as zero
        /// and is neither positive nor negative.
        /// </summary>
        private static readonly double tolerance = 1E-06;

        public static bool IsAlmostEqualTo(this double lhs, double rhs)
        {
            return (Math.Abs(lhs - rhs) < tolerance);
        }

        public static bool IsNegative(this double lhs)
        {
            return (lhs < -tolerance);
        }

        public static bool IsPositive(this double lhs)
        {
            return (lhs > tolerance);
        }

        public static bool IsZero(this double lhs)
        {
            return lhs.IsAlmostEqualTo(0.0);
        }
    }
}
