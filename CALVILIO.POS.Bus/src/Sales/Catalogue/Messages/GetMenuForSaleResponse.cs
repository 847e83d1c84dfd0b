/*
 * Response message wrapping one menu DTO; the constructor creates an empty MenuForSaleDTO so the
 * property starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

[TypeScriptMessage]
public class GetMenuForSaleResponse : AbstractMessage
{
    public GetMenuForSaleResponse()
    {
        MenuForSale = new MenuForSaleDTO();
    }

    public MenuForSaleDTO MenuForSale { get; set; }
}
