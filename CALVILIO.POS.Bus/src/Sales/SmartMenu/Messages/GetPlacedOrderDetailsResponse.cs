/*
 * Carries the details of one placed sales order as a bus message: its type, series and number,
 * dates, paid state, net amount, customer contacts and address. The constructor leaves every
 * string empty, so a default response holds no null strings.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class GetPlacedOrderDetailsResponse : AbstractMessage
{
    public GetPlacedOrderDetailsResponse()
    {
        // Disabled and DateTime.MinValue are the unset values here. DeliveryDate is not nullable,
        // unlike SmartMenuOrderDTO.DeliveryDate, so MinValue is its only way to show no date.
        Type = SalesOrderType.Standard;
        Serie = string.Empty;
        // Zero is the unset number, paired with an empty Serie.
        Number = 0;
        CreationDate = DateTime.MinValue;
        DeliveryDate = DateTime.MinValue;
        Paid = false;
        NetAmount = decimal.Zero;
        CustomerName = string.Empty;
        CustomerEmail = string.Empty;
        CustomerPhone = string.Empty;
        // The address starts as a new object, so its members can be read without a null check.
        Address = new AddressDTO();
    }

    public SalesOrderType Type { get; set; }
    public string Serie { get; set; }
    public int Number { get; set; }
    public DateTime CreationDate { get; set; }
    public DateTime DeliveryDate { get; set; }
    public bool Paid { get; set; }
    public decimal NetAmount { get; set; }
    public string CustomerName { get; set; }
    public string CustomerEmail { get; set; }
    public string CustomerPhone { get; set; }
    public AddressDTO Address { get; set; }
}
