/*
 * Settings shapes for table orders and take-away orders, plus the weekly service windows that a
 * take-away setup lists. Each settings constructor sets a different SmartMenuOrderSettingsType,
 * TableOrder or TakeAway, so a new object of either shape carries its own kind. A service window
 * pairs a set of weekdays with From and To times, each made of hour and minute integers.
 */
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

public class SmartMenuTableOrderSettingsDTO
{
    public SmartMenuTableOrderSettingsDTO()
    {
        PayOnOrder = false;
        PayOnDelivery = false;
        Type = SmartMenuOrderSettingsType.TableOrder;
        ShowOffersInfo = false;
        AskForTableCompanions = false;
    }

    public bool PayOnOrder { get; set; }
    public bool PayOnDelivery { get; set; }
    public SmartMenuOrderSettingsType Type { get; set; }
    public bool ShowOffersInfo { get; set; }
    public bool AskForTableCompanions { get; set; }
}

public class SmartMenuTakeAwaySettingsDTO
{
    public SmartMenuTakeAwaySettingsDTO()
    {
        PayOnOrder = false;
        PayOnDelivery = false;
        AllowOrdersForAnotherDay = false;
        MinOrderAmount = 0;
        DeliveryTimeInMinutes = 0;
        Services = new SmartMenuTakeOutServiceDTO[] {  };
        Type = SmartMenuOrderSettingsType.TakeAway;
        AllowSelectDeliveryTime = false;
        AskForTableCompanions = false;
        PriceListId = null;
    }

    public bool PayOnOrder { get; set; }
    public bool PayOnDelivery { get; set; }
    public bool AllowOrdersForAnotherDay { get; set; }
    public decimal MinOrderAmount { get; set; }
    public int DeliveryTimeInMinutes { get; set; }
    public SmartMenuTakeOutServiceDTO[] Services { get; set; }
    public SmartMenuOrderSettingsType Type { get; set; }
    public bool AllowSelectDeliveryTime { get; set; }
    public bool AskForTableCompanions { get; set; }
    /// <summary>
    /// The constructor does not set this, so it starts at int's default of 0.
    /// </summary>
    public int MaxOrderDays { get; set; }
    public int? PriceListId { get; set; }
}

public class SmartMenuTakeOutServiceDTO
{
    public SmartMenuTakeOutServiceDTO()
    {
        // The day list starts empty and both times start at 00:00 until filled in.
        Days = new DayOfWeek[] { };
        From = new SmartMenuTimeDTO();
        To = new SmartMenuTimeDTO();
    }

    public DayOfWeek[] Days { get; set; }
    public SmartMenuTimeDTO From { get; set; }
    public SmartMenuTimeDTO To { get; set; }
}

public class SmartMenuTimeDTO
{
    public SmartMenuTimeDTO()
    {
        // No range is enforced here, so any int is accepted for Hour and Minute.
        Hour = 0;
        Minute = 0;
    }

    public int Hour { get; set; }
    public int Minute { get; set; }
}
