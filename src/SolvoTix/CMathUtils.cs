/*
 * Numeric helpers: divisions that return 0 instead of failing on a zero divisor, a count of
 * decimal digits, and int, float and long formatters that put a space between groups of thousands.
 * Each formatter uses DigitsCount to pick a pattern sized to the number's length.
 */
using UnityEngine;

namespace SolvoTix {
	public static class CMathUtils {
		/// <summary>
		/// A zero divisor returns 0 rather than infinity or NaN, so SafeDivision(5f, 0f) is 0.
		/// </summary>
		public static float SafeDivision(float pDivident, float pDivisor) {
			if (pDivisor == 0)
				return 0;

			return pDivident/pDivisor;
		}

		/// <summary>
		/// Integer division truncates toward zero, so 7/2 is 3 and -7/2 is -3; a zero divisor
		/// returns 0 instead of throwing.
		/// </summary>
		public static int SafeDivision(int pDivident, int pDivisor) {
			if (pDivisor == 0)
				return 0;

			return pDivident/pDivisor;
		}

		public static int DigitsCount(float pNumber) {
            // Counts digits before the decimal point: 1234 gives log10 3.09, plus 1 is 4.09,
            // floored to 4. The sign is ignored through Abs, and values below 1, such as 0.5, give
            // 0 and fall to each formatter's default.
            return Mathf.FloorToInt(Mathf.Log10(Mathf.Abs(pNumber)) + 1);
		}

        public static string ToFormatedString(this int pNumber) {
            switch(CMathUtils.DigitsCount(pNumber)) {
                case 4:
                case 5:
                case 6:
					// 123456 becomes "123 456", and -1234 becomes "-1 234", since the digit count
					// ignores the sign.
					return pNumber.ToString("### ###");
                case 7:
                case 8:
                case 9:
					return pNumber.ToString("### ### ###");
                case 10:
					// An int has at most ten digits, so int.MaxValue gives "2 147 483 647".
					return pNumber.ToString("# ### ### ###");
                default:
					return pNumber.ToString();
			}
		}

        /// <summary>
        /// Formats with no decimal point round to a whole number: 1234.6 gives "1 235", and 12.7
        /// under the default "0" gives "13".
        /// </summary>
        public static string ToFormatedString(this float pNumber) {
            // The cases run to 39 digits because the largest float, about 3.4e38, has 39 digits
            // before the point.
            switch(CMathUtils.DigitsCount(pNumber)) {
                case 4:
                case 5:
                case 6:
					return pNumber.ToString("### ###");
                case 7:
                case 8:
                case 9:
					return pNumber.ToString("### ### ###");
                case 10:
                case 11:
                case 12:
					return pNumber.ToString("### ### ### ###");
                case 13:
                case 14:
                case 15:
					return pNumber.ToString("### ### ### ### ###");
                case 16:
                case 17:
                case 18:
					return pNumber.ToString("### ### ### ### ### ###");
				case 19:
				case 20:
				case 21:
					return pNumber.ToString("### ### ### ### ### ### ###");
				case 22:
				case 23:
				case 24:
					return pNumber.ToString("### ### ### ### ### ### ### ###");
				case 25:
				case 26:
				case 27:
					return pNumber.ToString("### ### ### ### ### ### ### ### ###");
				case 28:
				case 29:
				case 30:
					return pNumber.ToString("### ### ### ### ### ### ### ### ### ###");
				case 31:
				case 32:
				case 33:
					return pNumber.ToString("### ### ### ### ### ### ### ### ### ### ###");
				case 34:
				case 35:
				case 36:
					return pNumber.ToString("### ### ### ### ### ### ### ### ### ### ### ###");
				case 37:
				case 38:
				case 39:
					return pNumber.ToString("### ### ### ### ### ### ### ### ### ### ### ### ###");
                default:
					return pNumber.ToString("0");
			}
		}
		
        public static string ToFormatedString(this long pNumber) {
            switch(CMathUtils.DigitsCount(pNumber)) {
                case 4:
                case 5:
                case 6:
					return pNumber.ToString("### ###");
                case 7:
                case 8:
                case 9:
					return pNumber.ToString("### ### ###");
                case 10:
                case 11:
                case 12:
					return pNumber.ToString("### ### ### ###");
                case 13:
                case 14:
                case 15:
					return pNumber.ToString("### ### ### ### ###");
                case 16:
                case 17:
                case 18:
					return pNumber.ToString("### ### ### ### ### ###");
				case 19:
					// A long holds at most 19 digits; the digit count goes through a float
					// conversion, so it is taken from a rounded value.
					return pNumber.ToString("# ### ### ### ### ### ###");
                default:
					return pNumber.ToString();
			}
		}
	}
}
