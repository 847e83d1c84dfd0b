/*
 * Identifies a workplace by name and global id, with separate delivery and take-away price lists.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class WorkplaceForQRDTO : IWithIdentity
{
    public WorkplaceForQRDTO()
    {
        Id = 0;
        Name = string.Empty;
        GlobalId = string.Empty;
        // Both price lists start as new objects, so neither is null on a fresh instance.
        DeliveryPriceList = new PriceListInListDTO();
        TakeAwayPriceList = new PriceListInListDTO();
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string GlobalId { get; set; }
    public PriceListInListDTO DeliveryPriceList { get; set; }
    public PriceListInListDTO TakeAwayPriceList { get; set; }
}
