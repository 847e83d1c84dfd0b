/*
 * Bus response listing product data sheet DTOs from the SystemManagement namespace, with the array
 * started empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

public class GetProductDataSheetsResponse : AbstractMessage
{
    public GetProductDataSheetsResponse()
    {
        this.DataSheets = [];
    }

    public ProductDataSheetDTO[] DataSheets { get; set; }
}
