/*
 * Carries a ProductExportFormat, the file's raw bytes and a WarehouseId instead of a supplier id.
 * IsBlocking is set to true.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class ImportStockChangeRequest : AbstractMessage
    {
        public ProductExportFormat Format { get; set; }
        public byte[] FileContent { get; set; }
        public int WarehouseId { get; set; }
        /// <summary>
        /// Defaults to Excel, an empty byte array and warehouse 0.
        /// </summary>
        public ImportStockChangeRequest()
        {
            Format = ProductExportFormat.Excel;
            FileContent = new byte[0];
            WarehouseId = 0;
        }
    }
}
