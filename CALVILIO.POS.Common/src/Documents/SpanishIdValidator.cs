/*
 * Validates Spanish identity numbers of three shapes: DNI, NIE and CIF. Each validator first
 * checks the exact pattern with a regex, then recomputes the check character. IsValidSpanishId
 * upper-cases the input and accepts it if any of the three passes. The individual validators do no
 * case folding, so their regexes reject lower-case input.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.Common.Documents
{
    public class SpanishIdValidator
    {
        public static readonly Regex DNI_REGEX = new Regex(@"^\d{8}[A-Z]{1}$");
        public static readonly Regex NIE_REGEX = new Regex(@"^[XYZ]{1}\d{7}[A-Z]{1}$");
        public static readonly Regex CIF_REGEX = new Regex(@"^[ABCDEFGHJKLMNPQRSUVW]{1}\d{7}[0-9|A-Z]{1}$");

        public static bool IsValidSpanishId(string id)
        {
            // Uses current-culture upper-casing. A null id throws here.
            string upperCasedId = id.ToUpper();
            return IsValidDNI(upperCasedId) || IsValidNIE(upperCasedId) || IsValidCIF(upperCasedId);
        }

        public static bool IsValidDNI(string id)
        {
            if (!DNI_REGEX.IsMatch(id))
            {
                return false;
            }

            const string REPLACE_WORDS = "TRWAGMYFPDXBNJZSQVHLCKE";
            // The regex guarantees exactly eight digits, so the value fits an int. For example,
            // 12345678 % 23 = 14, index 14 of the table is 'Z', and so "12345678Z" passes.
            int value = int.Parse(id.Substring(0, 8)) % 23;
            return REPLACE_WORDS[value] == id[id.Length - 1];
        }

        public static bool IsValidNIE(string id)
        {
            if (!NIE_REGEX.IsMatch(id))
            {
                return false;
            }

            var charValue = 0;
            // The NIE_REGEX match guarantees the first character is X, Y or Z, so one of these
            // cases always runs. The prefix becomes 0, 1 or 2, giving an eight-digit-plus-letter
            // string that IsValidDNI then checks.
            switch (id.ElementAt(0))
            {
                case 'X':
                    charValue = 0;
                    break;
                case 'Y':
                    charValue = 1;
                    break;
                case 'Z':
                    charValue = 2;
                    break;
            }

            return IsValidDNI(charValue + id.Substring(1));
        }

        public static bool IsValidCIF(string id)
        {
            if (!CIF_REGEX.IsMatch(id))
            {
                return false;
            }

            string firstChar = id[0].ToString(CultureInfo.InvariantCulture);
            // The middle seven characters are all digits, as CIF_REGEX guarantees. Even indexes 0,
            // 2, 4 and 6 go to digitsPair; odd indexes 1, 3 and 5 go to digitsOdd.
            string nexChars = id.Substring(1, id.Length - 2);
            string lastChar = id[id.Length - 1].ToString(CultureInfo.InvariantCulture);

            string[] digitsOdd = nexChars
                .Where((c, i) => (i % 2) != 0)
                .Select(x => x.ToString(CultureInfo.InvariantCulture))
                .ToArray();

            string[] digitsPair = nexChars
                .Where((c, i) => (i % 2) == 0)
                .Select(x => x.ToString(CultureInfo.InvariantCulture))
                .ToArray();

            int sumImpar = digitsOdd.Sum(d => Convert.ToInt32(d));
            // Each digit at an even index is doubled and its decimal digits are summed. For
            // example, 7 becomes 14, which becomes 1+4 = 5.
            int sumPar = digitsPair.Select(d => 2 * int.Parse(d)).Sum(d => d.ToString(CultureInfo.InvariantCulture).Sum(x => int.Parse(x.ToString())));

            // Worked through for middle digits 1234567: the doubled values 2, 6, 10 and 14 sum
            // digit-wise to 14, and 2+4+6 = 12. The total is 26, 26 % 10 = 6, and the check digit
            // is 10-6 = 4. The matching letter from the table below is 'D'.
            int controlDigit = (sumImpar + sumPar) % 10;
            if (controlDigit != 0)
            {
                controlDigit = 10 - controlDigit;
            }

            const string REPLACE_WORDS = "JABCDEFGHI";
            string control = REPLACE_WORDS.Substring(controlDigit, 1);

            // Ids starting with A, B, E or H must end in the numeric check digit.
            if (Regex.Match(firstChar, "^[ABEH|abeh]$") is { Success: true } && lastChar != controlDigit.ToString(CultureInfo.InvariantCulture))
            {
                return false;
            }

            // Ids starting with K, P, Q or S must end in the check letter.
            if (Regex.Match(firstChar, "^[KPQS|kpqs]$") is { Success: true } && lastChar != control)
            {
                return false;
            }

            // Any other allowed first letter accepts either the digit or the letter.
            if (lastChar != controlDigit.ToString(CultureInfo.InvariantCulture) && lastChar != control)
            {
                return false;
            }

            return true;
        }

        public static bool IsForeignSpanishId(string customerCif)
        {
            // Passes only a well-formed CIF whose first character is an upper-case N.
            return SpanishIdValidator.IsValidCIF(customerCif) && customerCif.StartsWith("N");
        }
    }
}
