/*
 * Turns an int into a four-character reference: it zero-pads to four digits and keeps the last
 * four. For example, 7 gives "0007" and 123456 gives "3456".
 */
namespace CALVILIO.POS.Common.Extensions
{
    public static class IntExtensions
    {
        public static string AsTablePaymentReference(this int value)
        {
            var longValue = value.ToString("D4");
            return longValue.Substring(longValue.Length - 4);
        }
    }
}
