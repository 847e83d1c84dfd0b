/*
 * Save response typed on WarehouseForEditionDTO; it declares nothing beyond the SaveResponse base.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class SaveWarehouseResponse : SaveResponse<WarehouseForEditionDTO>
    {
        public SaveWarehouseResponse() { }
    }
}
