/*
 * Request with no fields that asks for the current balances.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class GetCurrentBalancesRequest : AbstractMessage
    {
    }
}
