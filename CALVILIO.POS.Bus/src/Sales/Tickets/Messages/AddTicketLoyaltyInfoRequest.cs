/*
 * Request naming a ticket, a member id and a set of RewardDTO rewards. The constructor starts
 * TicketId at 0 and gives MemberId and Rewards empty, non-null values.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class AddTicketLoyaltyInfoRequest : AbstractMessage
    {
        public AddTicketLoyaltyInfoRequest()
        {
            this.TicketId = 0;
            this.MemberId = string.Empty;
            this.Rewards = new RewardDTO[0];
        }

        public int TicketId { get; set; }
        public string MemberId { get; set; }
        public RewardDTO[] Rewards { get; set; }
    }
}
