/*
 * Bundles every price list schedule row with arrays of sale centers, price lists and date kinds of
 * the same types the rows hold; each array starts empty, never null, so a fresh table can be
 * enumerated directly.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class PriceListScheduleTableDTO
{
    public PriceListScheduleTableDTO()
    {
        ExistingSaleCenters = new SaleCenterInListDTO[] { };
        ExistingPriceLists = new PriceListInListDTO[] { };
        Schedules = new PriceListScheduleForEditionDTO[] { };
        ExistingDateKinds = new PriceListScheduleDateKind[] { };
    }

    public SaleCenterInListDTO[] ExistingSaleCenters { get; set; }

    public PriceListInListDTO[] ExistingPriceLists { get; set; }

    public PriceListScheduleForEditionDTO[] Schedules { get; set; }

    public PriceListScheduleDateKind[] ExistingDateKinds { get; set; }
}
