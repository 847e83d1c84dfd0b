/*
 * Bus response carrying PDF content as a byte array, empty until a sender fills it.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetIncomingDeliveryNoteAsPdfResponse : AbstractMessage
{
    public GetIncomingDeliveryNoteAsPdfResponse()
    {
        this.Pdf = [];
    }

    public byte[] Pdf { get; set; }
}
