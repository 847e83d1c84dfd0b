/*
 * Carries a WarehouseId, the file's ProductExportFormat and its raw bytes. Unlike the other import
 * requests here, its attribute does not set IsBlocking.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class ImportInventoryCountFromRequest : AbstractMessage
    {
        #region Properties

        public int WarehouseId { get; set; }
        public ProductExportFormat Format { get; set; }
        public byte[] FileContent { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Format defaults to Excel, so a file in another format needs Format set explicitly.
        /// WarehouseId starts at 0 and FileContent as an empty array.
        /// </summary>
        public ImportInventoryCountFromRequest()
        {
            WarehouseId = 0;
            Format = ProductExportFormat.Excel;
            FileContent = new byte[0];
        }

        #endregion
    }
}
