/*
 * Delivery ordering settings that travel inside the smart menu payment settings reply: payment
 * timing flags, take-out services, delivery areas, limits on ordering ahead and an optional price
 * list. Every flag starts false, MaxOrderDays starts at zero and both arrays start empty, so a
 * newly built instance has every option off.
 */
using CALVILIO.POS.Common.Delivery;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

public class SmartMenuDeliverySettingsDTO
{
    public SmartMenuDeliverySettingsDTO()
    {
        PayOnOrder = false;
        PayOnDelivery = false;
        AllowOrdersForAnotherDay = false;
        Areas = [];
        Services = [];
        // Type starts as ScanAndPay until it is set.
        Type = SmartMenuOrderSettingsType.ScanAndPay;
        AllowSelectDeliveryTime = false;
        AskForPaymentMethodOnDelivery = false;
        AskForTableCompanions = false;
        MaxOrderDays = 0;
        // Null means no price list is chosen here, unlike SmartMenuOrderDTO.PriceListId, which is
        // a plain int that starts at zero.
        PriceListId = null;
    }

    public bool PayOnOrder { get; set; }
    public bool PayOnDelivery { get; set; }
    public bool AllowOrdersForAnotherDay { get; set; }
    public SmartMenuTakeOutServiceDTO[] Services { get; set; }
    public SmartMenuOrderSettingsType Type { get; set; }
    public SmartMenuDeliveryAreaDTO[] Areas { get; set; }
    public bool AllowSelectDeliveryTime { get; set; }
    public bool AskForPaymentMethodOnDelivery { get; set; }
    public bool AskForTableCompanions { get; set; }
    public int MaxOrderDays { get; set; }
    public int? PriceListId { get; set; }
}
