/*
 * Bus response holding one product data sheet DTO, built as a default instance; like its request
 * it carries no TypeScript attribute.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

public class GetProductDataSheetResponse : AbstractMessage
{
    public GetProductDataSheetResponse()
    {
        this.DataSheet = new ProductDataSheetDTO();
    }

    public ProductDataSheetDTO DataSheet { get; set; }
}
