/*
 * Bus response holding one product-for-data-sheet DTO, created as a default instance so DataSheet
 * starts non-null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductForDataSheetResponse : AbstractMessage
{
    public GetProductForDataSheetResponse()
    {
        this.DataSheet = new ProductForDataSheetDTO();
    }

    public ProductForDataSheetDTO DataSheet { get; set; }
}
