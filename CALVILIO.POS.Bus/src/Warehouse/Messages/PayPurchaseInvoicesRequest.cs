/*
 * Carries invoice ids and a PaymentMethodInListDTO. With no constructor, both start as null rather
 * than the empty defaults most messages here use.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class PayPurchaseInvoicesRequest : AbstractMessage
    {
        #region Properties

        public int[] InvoiceIds { get; set; }
        public PaymentMethodInListDTO Method { get; set; }

        #endregion
    }
}
