/*
 * Request with no fields that asks for the tip amount still waiting to be extracted.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class GetPendingTipToExtractRequest : AbstractMessage
    {
    }
}
