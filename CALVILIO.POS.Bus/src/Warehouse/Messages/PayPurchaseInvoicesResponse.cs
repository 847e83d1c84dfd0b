/*
 * Has no properties of its own. Its empty constructor only runs AbstractMessage's construction, so
 * the reply carries nothing beyond the base class.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class PayPurchaseInvoicesResponse : AbstractMessage
    {
        #region Constructors

        public PayPurchaseInvoicesResponse()
        {
        }

        #endregion
    }
}
