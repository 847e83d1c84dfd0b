/*
 * Reply to a price list change, with no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ChangePriceListResponse : AbstractMessage
    {
        public ChangePriceListResponse()
        {
        }
    }
};
