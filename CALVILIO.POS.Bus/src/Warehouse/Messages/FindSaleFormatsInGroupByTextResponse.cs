/*
 * Bus response listing sale-format-in-group DTOs from the SystemManagement DTO namespace, in an
 * array the constructor starts empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class FindSaleFormatsInGroupByTextResponse : AbstractMessage
{
    public FindSaleFormatsInGroupByTextResponse()
    {
        this.SaleFormats = [];
    }

    public SaleFormatInGroupDTO[] SaleFormats { get; set; }
}
