/*
 * Turns a received frame into its text fields. It checks the STX and ETX bytes, decodes the bytes
 * between them with Encoding.Default, and splits the text on semicolons. The two typed helpers
 * wrap the split fields in table-payment tokens.
 */
using System;
using System.Text;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public static class FrameParser
    {
        /// <summary>
        /// Throws ArgumentException for null, fewer than two bytes, or wrong start or end bytes.
        /// Empty fields are kept. For example, STX "0;OK;;" ETX gives ["0", "OK", "", ""], and STX
        /// ETX gives a single empty field.
        /// </summary>
        public static string[] Parse(byte[] buffer)
        {
            if (buffer == null || buffer.Length < 2)
            {
                throw new ArgumentException("Incorrect buffer size");
            }

            if (buffer[0] != 0x02)
            {
                throw new ArgumentException("Buffer should start with STX");
            }

            if (buffer[buffer.Length - 1] != 0x03)
            {
                throw new ArgumentException("Buffer should end with ETX");
            }

            return Encoding
                .Default
                .GetString(buffer, 1, buffer.Length - 2)
                .Split(';');
        }

        public static TablePaymentStatusToken ParseTableStatus(byte[] buffer)
        {
            var fields = Parse(buffer);

            return new TablePaymentStatusToken(fields);
        }

        public static TablePaymentToken ParseTablePayment(byte[] buffer)
        {
            var fields = Parse(buffer);

            return new TablePaymentToken(fields);
        }
    }
}
