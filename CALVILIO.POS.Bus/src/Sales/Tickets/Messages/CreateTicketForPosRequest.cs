/*
 * Request to open a new ticket for a point of sale and a user.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class CreateTicketForPosRequest : AbstractMessage
    {
        public CreateTicketForPosRequest()
        {
            UserId = 0;
            PosId = 0;
        }

        /// <summary>
        /// Wire tags follow the attributes, not the constructor's order: PosId is tag 1 and UserId
        /// is tag 2.
        /// </summary>
        [ProtoMember(1)]
        public int PosId { get; set; }

        [ProtoMember(2)]
        public int UserId { get; set; }
    }
};
