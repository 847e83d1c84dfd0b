/*
 * Represents a loyalty program member as identifier text, display text and the member's rewards. A
 * new instance has empty strings and no rewards.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class LoyaltyProgramMemberDTO
    {
        public LoyaltyProgramMemberDTO()
        {
            MemberId = string.Empty;
            DisplayText = string.Empty;
            Rewards = new RewardDTO[0];
        }

        public string MemberId { get; set; }

        public string DisplayText { get; set; }

        public RewardDTO[] Rewards { get; set; }
    }
}
