/*
 * Request message declaring no properties of its own beyond AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [TypeScriptMessage]
    public class GetProductGroupsForMenuConfigurationRequest: AbstractMessage
    {
    }
}
