/*
 * Request and response pair. The request names a discount and a ticket by integer id, with an
 * optional line id. The response carries a NamedDiscountProposalDTO.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetNamedDiscountProposalRequest : AbstractMessage
    {
        public GetNamedDiscountProposalRequest()
        {
            DiscountId = 0;
            TicketId = 0;
            LineId = null;
        }

        public int DiscountId { get; set; }

        public int TicketId { get; set; }

        public int? LineId { get; set; }
    }

    [TypeScriptMessage]
    public class GetNamedDiscountProposalResponse : AbstractMessage
    {
        /// <summary>
        /// The constructor leaves Proposal unset, so a response that is never filled has a null
        /// Proposal.
        /// </summary>
        public GetNamedDiscountProposalResponse()
        {
        }

        public NamedDiscountProposalDTO Proposal { get; set; }
    }
}
