// Part of the ReportViewer stand-in (see LocalReport.cs): writes a laid-out report as a minimal
// PDF 1.4 document: A4 pages of text lines in the standard Helvetica font (WinAnsi encoding:
// Latin-1 and the euro sign, other characters shown as '?'), uncompressed, with the parameters as
// "name: value" lines, then, each after an empty line, a text box's text as its lines or a dataset as
// a title line, a header line and one line per row, the columns joined by " | ".

using System.Globalization;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
    internal static class PdfLayout
    {
        private const int PageWidth = 595;
        private const int PageHeight = 842;
        private const int Margin = 40;
        private const int FontSize = 9;
        private const int Leading = 12;
        private const int CharactersPerLine = 110;
        private const int LinesPerPage = (PageHeight - 2 * Margin) / Leading;

        public static byte[] Write(ReportLayout layout)
        {
            var pages = Lines(layout)
                .SelectMany(Wrap)
                .Select((line, index) => new { line, index })
                .GroupBy(x => x.index / LinesPerPage, x => x.line)
                .Select(g => g.ToList())
                .ToList();
            if(pages.Count == 0)
                pages.Add(new List<string>());

            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content per page.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            for(var i = 0; i < pages.Count; i++)
            {
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + PageWidth + " " + PageHeight + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                var content = new StringBuilder();
                content.Append("BT /F1 ").Append(FontSize).Append(" Tf ").Append(Leading).Append(" TL ")
                       .Append(Margin).Append(' ').Append(PageHeight - Margin - FontSize).Append(" Td\n");
                foreach(var line in pages[i])
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for(var i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach(var offset in offsets)
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");

            // One byte per character (every character was made single-byte by Escape), so the
            // offsets counted in characters are byte offsets.
            return pdf.ToString().Select(c => (byte)c).ToArray();
        }

        private static IEnumerable<string> Lines(ReportLayout layout)
        {
            foreach(var parameter in layout.Parameters)
                yield return parameter.Key + ": " + parameter.Value;
            foreach(var item in layout.Items)
            {
                yield return "";
                var table = item as ReportTable;
                if(table == null)
                {
                    yield return (string)item;
                    continue;
                }
                yield return table.Title;
                yield return string.Join(" | ", table.Columns);
                foreach(var row in table.Rows)
                    yield return string.Join(" | ", row.Select(ReportTable.Format));
            }
        }

        private static IEnumerable<string> Wrap(string text)
        {
            foreach(var line in text.Replace("\r\n", "\n").Split('\n', '\r'))
            {
                var rest = line;
                do
                {
                    yield return rest.Length > CharactersPerLine ? rest.Substring(0, CharactersPerLine) : rest;
                    rest = rest.Length > CharactersPerLine ? rest.Substring(CharactersPerLine) : "";
                }
                while(rest.Length > 0);
            }
        }

        private static string Escape(string text)
        {
            var escaped = new StringBuilder();
            foreach(var c in text)
            {
                if(c == '\\' || c == '(' || c == ')')
                    escaped.Append('\\').Append(c);
                else if(c < ' ')
                    escaped.Append(' ');
                else if(c == '\u20AC')
                    escaped.Append('\u0080');
                else
                    escaped.Append(c > '\u00FF' ? '?' : c);
            }
            return escaped.ToString();
        }
    }
}
