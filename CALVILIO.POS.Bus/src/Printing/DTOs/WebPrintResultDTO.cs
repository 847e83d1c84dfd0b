/*
 * Result of a web print, made of a DocumentType, the Data as a string and a Filename; the type
 * defaults to EscPos and both strings to empty.
 */
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Bus.Printing.DTOs
{
    public class WebPrintResultDTO
    {
        public WebPrintResultDTO()
        {
            DocumentType = WebPrintResultType.EscPos;
            Data = string.Empty;
            Filename = string.Empty;
        }
        
        public WebPrintResultType DocumentType { get; set; }
        public string Data { get; set; }
        public string Filename { get; set; }
    }
}
