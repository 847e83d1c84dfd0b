/*
 * Response message carrying an array of menu configuration DTOs, which the constructor sets to a
 * zero-length array so it starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [TypeScriptMessage]
    public class GetMenusToConfigureResponse : AbstractMessage
    {
        public GetMenusToConfigureResponse()
        {
            Menus = new MenuConfigurationDTO[0];
        }

        public MenuConfigurationDTO[] Menus { get; set; }
    }
}
