/*
 * Response that holds the pending tip to extract as a decimal. It is explicitly set to zero in the
 * constructor.
 */
using System.Numerics;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class GetPendingTipToExtractResponse : AbstractMessage
    {
        public GetPendingTipToExtractResponse()
        {
            PendingTipToExtract = 0;
        }

        public decimal PendingTipToExtract { get; set; }
    }
}
