/*
 * Request message carrying a MenuConfigurationDTO in Menu, which the constructor creates fresh so
 * Menu is never null on a new instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetPrintMenuPreviewRequest : AbstractMessage
{
    public GetPrintMenuPreviewRequest()
    {
        Menu = new MenuConfigurationDTO();
    }

    public MenuConfigurationDTO Menu { get; set; }
}
