/*
 * Turns one multi-line label text into exactly MAX_LABEL_LINES strings for printing.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Common.Printing
{
    public class ProductLabelLinesFactory
    {
        public const int MAX_LABEL_LINES = 5;

        public static string[] Create(string labelLines)
        {
            string[] newLabelLines = Enumerable.Range(1, MAX_LABEL_LINES).Select(x => "").ToArray();

            // Splits only on "\r\n", so a lone "\n" stays inside a line. Lines beyond the fifth
            // are dropped and missing lines stay empty: "A\r\nB" gives A, B and three empty
            // strings. A null input throws at Split.
            string[] trimLabelLines = labelLines.Split(new string[] { "\r\n" }, StringSplitOptions.None)
                                                .Take(MAX_LABEL_LINES)
                                                .ToArray();
            for (int i = 0; i < trimLabelLines.Length; i++)
            {
                newLabelLines[i] = trimLabelLines[i];
            }

            Check.Assert(newLabelLines.Length == MAX_LABEL_LINES, "Como mucho sólo pueden existir 5 líneas de texto para las etiquetas");
            return newLabelLines;
        }
    }
}
