/*
 * A smart menu order: when and where it was placed, its lines, the customer, notes, the delivery
 * target and the order type. The order creation, shopping cart and scan and pay requests each
 * carry one. Until they are set, Date is DateTime.MinValue, GlobalId is Guid.Empty, PriceListId is
 * zero and Type is Table.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Delivery;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

public class SmartMenuOrderDTO
{
    public SmartMenuOrderDTO()
    {
        Date = DateTime.MinValue;
        PriceListId = 0;
        Lines = [];
        LocationCode = "";
        GlobalId = Guid.Empty;
        Customer = new SmartMenuCustomerDTO();
        Notes = "";
        DeliveryAddress = new AddressDTO();
        DeliveryDate = null;
        Type = SmartMenuOrderType.Table;
        DeliveryAreaId = null;
        // DeliveryDate, DeliveryAreaId and DeliveryAddressLocation stay null until set.
        // DeliveryAddress starts as an empty AddressDTO, so reading it on a fresh instance needs
        // no null check.
        DeliveryAddressLocation = null;
    }

    public DateTime Date { get; set; }
    public int PriceListId { get; set; }
    public SmartMenuOrderLineDTO[] Lines { get; set; }
    public string LocationCode { get; set; }
    public Guid GlobalId { get; set; }
    public SmartMenuCustomerDTO Customer { get; set; }
    public string Notes { get; set; }
    public AddressDTO DeliveryAddress { get; set; }
    public AddressLocationDTO DeliveryAddressLocation { get; set; }
    public DateTime? DeliveryDate { get; set; }
    public SmartMenuOrderType Type { get; set; }
    public int? DeliveryAreaId { get; set; }
    /// <summary>
    /// The constructor does not assign TableCompanions, so it starts null.
    /// </summary>
    public int? TableCompanions { get; set; }
}
