/*
 * Status of one sale center: id, style, sale location statuses, price list, and when to ask for
 * table companions and a friendly name. The constructor gives each reference property an empty
 * object or array, and both ask settings start as Never.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class SaleCenterStatusDTO
{
    public SaleCenterStatusDTO()
    {
        Id = 0;
        Style = new StyleDTO();
        SaleLocations = new SaleLocationStatusDTO[0];
        PriceList = new PriceListDTO();
        AskForTableCompanions = WhenAskForTableCompanions.Never;
        AskForFriendlyName = WhenAskForFriendlyName.Never;
    }

    public int Id { get; set; }

    public StyleDTO Style { get; set; }

    public SaleLocationStatusDTO[] SaleLocations { get; set; }

    public WhenAskForTableCompanions AskForTableCompanions { get; set; }

    public WhenAskForFriendlyName AskForFriendlyName { get; set; }
    public PriceListDTO PriceList { get; set; }
}
