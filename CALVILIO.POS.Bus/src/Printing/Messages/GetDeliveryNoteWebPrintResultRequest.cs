/*
 * Request message that names one delivery note by id and also carries two strings, Filename and
 * ContentReplacement.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetDeliveryNoteWebPrintResultRequest : AbstractMessage
    {
        public GetDeliveryNoteWebPrintResultRequest()
        {
            // The id starts at zero, and both strings start empty rather than null, so they can be
            // read without null checks unless reassigned.
            DeliveryNoteId = 0;
            Filename = string.Empty;
            ContentReplacement = string.Empty;
        }
        public int DeliveryNoteId { get; set; }
        public string Filename { get; set; }
        public string ContentReplacement { get; set; }
    }
}
