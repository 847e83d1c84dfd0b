/*
 * Wraps a ParseBarcodeResultDTO, built in the constructor so Result is never null on a new
 * instance.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class ParseBarcodeResponse: AbstractMessage
{
    public ParseBarcodeResultDTO Result { get; set; }

    public ParseBarcodeResponse()
    {
        Result = new ParseBarcodeResultDTO();
    }
}
