/*
 * Response message bundling several option lists in one reply: DigitalMenuMode values, workplaces,
 * sale centers and digital menus, together with a SmartMenuCenter string.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetDigitalMenuQRParamsResponse : AbstractMessage
{
    public GetDigitalMenuQRParamsResponse()
    {
        DigitalMenuModes = [];
        Workplaces = [];
        SaleCenters = [];
        DigitalMenus = [];
        SmartMenuCenter = string.Empty;
    }
    
    public DigitalMenuMode[] DigitalMenuModes { get; set; }
    public WorkplaceForQRDTO[] Workplaces { get; set; }
    public SaleCenterInListDTO[] SaleCenters { get; set; }
    public DigitalMenuInListDTO[] DigitalMenus { get; set; }
    public string SmartMenuCenter { get; set; }
}
