/*
 * Request with no members of its own, paired with a response that returns a single integer Count.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetNewTakeOutOrderCountRequest : AbstractMessage
    {
        public GetNewTakeOutOrderCountRequest()
        {
        }
    }

    [TypeScriptMessage]
    public class GetNewTakeOutOrderCountResponse : AbstractMessage
    {
        public GetNewTakeOutOrderCountResponse()
        {
            // Count starts at 0 until the sender assigns the real value.
            this.Count = 0;
        }

        public int Count { get; set; }
    }
}
