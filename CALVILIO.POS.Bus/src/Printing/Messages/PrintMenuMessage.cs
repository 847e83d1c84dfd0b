/*
 * Request and response pair for printing a menu. The request carries the menu configuration, a
 * printer name and a copy count that starts at 0. The response is empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages;

[TypeScriptMessage]
public class PrintMenuRequest : AbstractMessage
{
    public PrintMenuRequest()
    {
        Menu = new MenuConfigurationDTO();
        PrinterName = string.Empty;
        Copies = 0;
    }

    public MenuConfigurationDTO Menu { get; set; }

    public string PrinterName { get; set; }

    public int Copies { get; set; }
}

[TypeScriptMessage]
public class PrintMenuResponse : AbstractMessage
{
}
