/*
 * Returns the inventory as an InventoryForEditionDTO, the same shape SetInventoryReasonResponse
 * uses. The constructor sets a new empty DTO rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SetInventoryDateResponse : AbstractMessage
    {
        #region Properties

        public InventoryForEditionDTO Inventory { get; set; }

        #endregion

        #region Constructors

        public SetInventoryDateResponse()
        {
            Inventory = new InventoryForEditionDTO();
        }

        #endregion
    }
}
