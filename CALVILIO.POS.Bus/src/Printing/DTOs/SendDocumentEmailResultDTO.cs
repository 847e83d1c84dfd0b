/*
 * Outcome of sending a document by email; Error starts as an empty string.
 */
namespace CALVILIO.POS.Bus.Printing.DTOs
{
    public class SendDocumentEmailResultDTO
    {
        public SendDocumentEmailResultDTO()
        {
            Error = "";
        }

        public string Error { get; set; }
    }
}
