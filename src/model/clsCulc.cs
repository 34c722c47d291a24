/*
 * Rounds half away from zero, truncates, or rounds up a double to a given number of decimal places
 * by first converting it to decimal, where decimal digits are exact, and checks whether a string
 * parses as a number in the current culture. ToDecimal guards all three rounding methods. Outside
 * its range, ToHalfAdjust falls back to double rounding and the other two return the value
 * unchanged.
 */
using System;
using System.Globalization;

namespace AnalysisMD
{
    /// <summary>
    /// 数値計算 (四捨五入・切り捨て・切り上げ・数値判定)
    /// </summary>
    public class clsCulc
    {
        /// <summary>
        /// 四捨五入 (0から遠い方へ)
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="digits">小数点以下の桁数</param>
        public double ToHalfAdjust(double value, int digits)
        {
            decimal d;
            if (!ToDecimal(value, digits, out d))
            {
                // Math.Round on double only accepts 0 to 15 digits, hence the clamp on the
                // fallback path.
                return Math.Round(value, Math.Max(0, Math.Min(15, digits)), MidpointRounding.AwayFromZero);
            }
            // Example: 2.675 with 2 digits converts to decimal 2.675 and rounds to 2.68.
            return (double)Math.Round(d, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 切り捨て (0の方へ)
        /// </summary>
        public double ToRoundDown(double value, int digits)
        {
            decimal d;
            if (!ToDecimal(value, digits, out d))
            {
                return value;
            }
            decimal coef = Pow10(digits);
            return (double)(Math.Truncate(d * coef) / coef);
        }

        /// <summary>
        /// 切り上げ (0から遠い方へ)
        /// </summary>
        public double ToRoundUp(double value, int digits)
        {
            decimal d;
            if (!ToDecimal(value, digits, out d))
            {
                return value;
            }
            decimal coef = Pow10(digits);
            decimal scaled = d * coef;
            // Example: -1.231 with 2 digits scales to -123.1, Floor gives -124, and the result is
            // -1.24, away from zero.
            decimal result = (scaled >= 0) ? Math.Ceiling(scaled) : Math.Floor(scaled);
            return (double)(result / coef);
        }

        /// <summary>
        /// 数値として読める文字列か
        /// </summary>
        public bool IsNumeric(string s)
        {
            double d;
            return double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d);
        }

        #region "内部処理"
        /// <summary>
        /// decimal に直す (桁数が 0～15 で、decimal の範囲の値だけ)
        /// </summary>
        private static bool ToDecimal(double value, int digits, out decimal d)
        {
            d = 0;
            // The 1e13 bound keeps the value times 10 to the 15th inside decimal's range for the
            // scaling in the callers.
            if (digits < 0 || digits > 15 || double.IsNaN(value) || double.IsInfinity(value)
                || Math.Abs(value) >= 1e13)
            {
                return false;
            }
            d = (decimal)value;
            return true;
        }

        private static decimal Pow10(int digits)
        {
            decimal coef = 1m;
            for (int i = 0; i < digits; i++)
            {
                coef *= 10m;
            }
            return coef;
        }
        #endregion
    }
}
