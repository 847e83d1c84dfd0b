/*
 * Carries a file's content as bytes, its ProductExportFormat and a supplier id. The attribute sets
 * IsBlocking to true.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class ImportIncomingDeliveryNoteRequest : AbstractMessage
    {
        #region Properties

        public ProductExportFormat Format { get; set; }
        public byte[] FileContent { get; set; }
        public int SupplierId { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults Format to Excel, FileContent to an empty array and SupplierId to 0, so a caller
        /// sending another format must set Format explicitly.
        /// </summary>
        public ImportIncomingDeliveryNoteRequest()
        {
            Format = ProductExportFormat.Excel;
            FileContent = new byte[0];
            SupplierId = 0;
        }

        #endregion
    }
}
