/*
 * Bus request asking to convert a basic invoice into a standard one. It names the invoice by id,
 * gives the buyer customer to put on it, and identifies the point of sale and user.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ConvertToStandardInvoiceRequest : AbstractMessage
    {
        public ConvertToStandardInvoiceRequest()
        {
            BasicInvoiceId = 0;
            Customer = new BuyerCustomerDTO();
            UserId = 0;
            PosId = 0;
        }

        /// <summary>
        /// The tags, not the declaration order, fix the wire layout: PosId is tag 3 and UserId is
        /// tag 4.
        /// </summary>
        [ProtoMember(1)]
        public int BasicInvoiceId { get; set; }

        [ProtoMember(2)]
        public BuyerCustomerDTO Customer { get; set; }

        [ProtoMember(3)]
        public int PosId { get; set; }

        [ProtoMember(4)]
        public int UserId { get; set; }
    }
}
