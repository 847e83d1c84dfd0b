/*
 * Has the same shape as the incoming delivery note import request: a ProductExportFormat, the
 * file's raw bytes and a SupplierId, with IsBlocking set to true.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class ImportPurchaseOrderRequest : AbstractMessage
    {
        #region Properties

        public ProductExportFormat Format { get; set; }
        public byte[] FileContent { get; set; }
        public int SupplierId { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults are Excel, an empty byte array and supplier 0, so a request built without
        /// setters carries no file content.
        /// </summary>
        public ImportPurchaseOrderRequest()
        {
            Format = ProductExportFormat.Excel;
            FileContent = new byte[0];
            SupplierId = 0;
        }

        #endregion
    }
}
