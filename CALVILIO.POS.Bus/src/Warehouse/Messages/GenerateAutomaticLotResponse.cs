/*
 * Bus response holding a single lot-in-list DTO; the constructor creates a default instance so Lot
 * starts non-null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GenerateAutomaticLotResponse : AbstractMessage
{
    public GenerateAutomaticLotResponse()
    {
        this.Lot = new LotInListDTO();
    }

    public LotInListDTO Lot { get; set; }
}
