/*
 * Lists ids in OrderIdsToMerge together with an order date, an optional delivery date and a
 * supplier document number. IsBlocking is set to true.
 */
using System;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class MergePurchaseOrderRequest : AbstractMessage
    {
        #region Properties

        public DateTime OrderDate { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public string SupplierDocumentNumber { get; set; }
        public int[] OrderIdsToMerge { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// OrderDate starts at DateTime.MinValue, not at the current time as in the other requests
        /// with dates here. DeliveryDate starts null, SupplierDocumentNumber as an empty string and
        /// the id list empty.
        /// </summary>
        public MergePurchaseOrderRequest()
        {
            OrderDate = DateTime.MinValue;
            DeliveryDate = null;
            SupplierDocumentNumber = "";
            OrderIdsToMerge = new int[0];
        }

        #endregion
    }
}
