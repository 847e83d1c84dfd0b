/*
 * Assembles a request frame as bytes. The frame starts with STX, has fields separated by
 * semicolons, and ends with ETX. Every Add appends its text in Encoding.Default followed by a
 * semicolon. Build drops the final semicolon and appends ETX.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class FrameBuilder
    {
        private const byte STX = 0x02;

        private const byte ETX = 0x03;

        private const byte SEMICOLON = 0x3B;

        private readonly List<byte> data = new List<byte> { STX };

        public FrameBuilder Add(int number)
        {
            return Add(number.ToString());
        }

        /// <summary>
        /// A null value becomes an empty field, so the field count does not change.
        /// </summary>
        public FrameBuilder Add(int? number)
        {
            if (!number.HasValue)
            {
                return Add(string.Empty);
            }

            return Add(number.Value.ToString());
        }

        public FrameBuilder Add(string text)
        {
            data.AddRange(Encoding.Default.GetBytes(text));
            data.Add(SEMICOLON);

            return this;
        }

        /// <summary>
        /// For example, with maxLength 20 a 25-character user name keeps its first 20 characters.
        /// Shorter text is not padded.
        /// </summary>
        public FrameBuilder Add(string text, int maxLength)
        {
            var truncatedText = text.Substring(0, Math.Min(text.Length, maxLength));

            data.AddRange(Encoding.Default.GetBytes(truncatedText));
            data.Add(SEMICOLON);

            return this;
        }

        /// <summary>
        /// Amounts are sent in cents, and the int cast drops any fraction below a cent. For
        /// example, 12.50 becomes 1250 and 12.345 becomes 1234.
        /// </summary>
        public FrameBuilder Add(decimal number)
        {
            var integer = (int)(number * 100);

            return Add(integer.ToString());
        }

        /// <summary>
        /// Only one trailing semicolon is removed, so a final empty field survives through the
        /// separator before it. For example, Add("a").Add("") gives "a;" and parses back as ["a",
        /// ""].
        /// </summary>
        public byte[] Build()
        {
            if (data.Last() == SEMICOLON)
            {
                data.RemoveAt(data.Count-1);
            }

            data.Add(ETX);

            return data.ToArray();
        }
    }
}
