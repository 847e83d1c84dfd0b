using CALVILIO.POS.Domain.Infrastructure;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    public class TextFileDocumentConverter : ITextFileDocumentConverter
    {
        public byte[] ConvertToPrinterDocument(string document)
        {
            // Markup tags are removed before entities are decoded, so an escaped "&lt;b&gt;" ends
            // up as literal text and is not stripped.
            string cleanedDoc = this.CleanDocument(document);
            // Encoding.Default decides which bytes the printer receives for characters such as
            // "€".
            return Encoding.Default.GetBytes(cleanedDoc);
        }

        private string CleanDocument(string document)
        {
            // Only bare LF becomes CRLF; existing CRLF pairs are kept, so no doubled CR appears.
            return Regex.Replace(Regex.Replace(document, "<.*?>", String.Empty), @"(?<!\r)\n", "\r\n")
                .Replace("&gt;", ">")
                .Replace("&lt;", "<")
                .Replace("&amp;", "&")
                .Replace("&euro;", "€");
        }
    }
}
