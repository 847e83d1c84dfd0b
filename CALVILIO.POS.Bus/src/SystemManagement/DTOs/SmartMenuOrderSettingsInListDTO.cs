/*
 * Lists a SmartMenu order settings record by Id, name and type. Type defaults to ScanAndPay, while
 * the editing DTO defaults to Delivery.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SmartMenuOrderSettingsInListDTO : IWithIdentity
{
    public SmartMenuOrderSettingsInListDTO()
    {
        Id = 0;
        Name = string.Empty;
        Type = SmartMenuOrderSettingsType.ScanAndPay;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public SmartMenuOrderSettingsType Type { get; set; }

}
