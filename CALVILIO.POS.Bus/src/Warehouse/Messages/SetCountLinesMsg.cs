/*
 * Sets the product lines of one count within an inventory. The request names the inventory and
 * count ids and carries the lines, and the response returns an InventoryCountDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SetCountLinesRequest : AbstractMessage
    {
        #region Constructors

        public SetCountLinesRequest()
        {
            // Both ids start at 0, and ProductLines as an empty array rather than null.
            InventoryId = 0;
            CountId = 0;
            ProductLines = new InventoryCountLineDTO[] { };
        }

        #endregion

        #region Members

        public int InventoryId { get; set; }

        public int CountId { set; get; }

        public InventoryCountLineDTO[] ProductLines { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class SetCountLinesResponse : AbstractMessage
    {
        #region Constructors

        public SetCountLinesResponse()
        {
            // Starts as a new, default DTO rather than null.
            Count = new InventoryCountDTO();
        }

        #endregion

        #region Members

        public InventoryCountDTO Count { get; set; }

        #endregion
    }
}
