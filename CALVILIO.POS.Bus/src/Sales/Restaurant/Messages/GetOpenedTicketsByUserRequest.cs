/*
 * Request for the tickets still open for one user, identified by UserId.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetOpenedTicketsByUserRequest : AbstractMessage
    {
        public GetOpenedTicketsByUserRequest()
        {
            UserId = 0;
        }

        [ProtoMember(1)]
        public int UserId { get; set; }
    }
};
