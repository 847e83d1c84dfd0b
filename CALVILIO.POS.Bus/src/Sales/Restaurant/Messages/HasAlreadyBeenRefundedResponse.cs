/*
 * Reply to the refund check. HasBeenRefunded starts false, so it reports true only when set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class HasAlreadyBeenRefundedResponse : AbstractMessage
    {
        public HasAlreadyBeenRefundedResponse()
        {
            HasBeenRefunded = false;
        }

        public bool HasBeenRefunded { get; set; }
    }
}
