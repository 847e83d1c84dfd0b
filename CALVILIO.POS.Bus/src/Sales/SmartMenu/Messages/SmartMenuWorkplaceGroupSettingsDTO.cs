/*
 * Settings for one workplace group: its id, a digital menu global id kept as a string, and
 * additional info, all starting as empty strings.
 */
namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class SmartMenuWorkplaceGroupSettingsDTO
{
    public SmartMenuWorkplaceGroupSettingsDTO()
    {
        GroupId = "";
        DigitalMenuGlobalId = "";
        AdditionalInfo = "";
    }
    
    public string GroupId { get; set; }
    public string DigitalMenuGlobalId { get; set; }
    public string AdditionalInfo { get; set; }
}
