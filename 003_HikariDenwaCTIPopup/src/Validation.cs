/*
 * Tests whether text parses as a double under NumberStyles.Any in the current culture, so
 * separators, signs, parentheses or exponents still pass.
 */
using System;

namespace Hikari_Denwa_CTI_Popup
{
    public sealed class Validation
    {
        /// <summary>
        /// 数値チェック
        /// </summary>
        /// <param name="stTarget">調べる文字列</param>
        /// <returns>true=数値である</returns>
        public static bool IsNumeric(string stTarget)
        {
            double dTest;
            return Double.TryParse(stTarget, System.Globalization.NumberStyles.Any, null, out dTest);
        }

        public static bool IsNumeric(object oTarget)
        {
            // oTarget must not be null, since ToString is called on it directly.
            return IsNumeric(oTarget.ToString());
        }
    }
}
