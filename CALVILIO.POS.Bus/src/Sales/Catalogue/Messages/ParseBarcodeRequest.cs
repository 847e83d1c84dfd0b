/*
 * Sends raw barcode text with the ticket it is read for; the text starts empty.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class ParseBarcodeRequest: AbstractMessage
{
    public string Barcode { get; set; }

    public int TicketId { get; set; }

    public ParseBarcodeRequest()
    {
        Barcode = string.Empty;
        TicketId = 0;
    }
}
