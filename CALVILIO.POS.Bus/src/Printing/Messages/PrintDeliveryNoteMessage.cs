/*
 * Request and response pair for printing a delivery note by its id. The id starts at 0, and the
 * response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintDeliveryNoteRequest : AbstractMessage
    {
        public PrintDeliveryNoteRequest()
        {
            DeliveryNoteId = 0;            
        }

        public int DeliveryNoteId { get; set; }
    }

    [TypeScriptMessage]
    public class PrintDeliveryNoteResponse : AbstractMessage
    {
    }
}
