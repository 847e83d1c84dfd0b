/*
 * Returns InventoryCountLineDTO items in Lines, a plain line type unlike the edition line types of
 * the other import responses. The array starts empty rather than null.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class ImportInventoryCountFromResponse : AbstractMessage
    {
        #region Properties

        public InventoryCountLineDTO[] Lines { get; set; }

        #endregion

        #region Constructors

        public ImportInventoryCountFromResponse()
        {
            Lines = new InventoryCountLineDTO[0];
        }

        #endregion
    }
}
