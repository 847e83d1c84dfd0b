/*
 * Bus response carrying PDF content as a byte array that starts empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetInventoryAsPdfResponse : AbstractMessage
{
    public GetInventoryAsPdfResponse()
    {
        this.Pdf = [];
    }

    public byte[] Pdf { get; set; }
}
