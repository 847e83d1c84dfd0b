/*
 * Returns each format as a full ProductForSaleDTO, in an array that starts empty.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class GetSaleableAsMainFormatsByProductResponse: AbstractMessage
{
    public ProductForSaleDTO[] Formats { get; set; }

    public GetSaleableAsMainFormatsByProductResponse()
    {
        Formats = new ProductForSaleDTO[0];
    }
}
