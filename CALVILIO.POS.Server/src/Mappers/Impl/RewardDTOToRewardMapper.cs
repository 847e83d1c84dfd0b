/*
 * Rebuilds a loyalty reward from its DTO by calling the Reward factory that matches the reward
 * type, passing either the numeric value or the code.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.Loyalty;
using CALVILIO.POS.Domain.Loyalty;
using System;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class RewardDTOToRewardMapper : IMapper<RewardDTO, Reward>
    {
        public Reward Map(RewardDTO source)
        {
            switch (source.Type)
            {
                case RewardType.CashDiscount:
                    return Reward.CashDiscount(source.RewardId, source.Name, source.Value.Value);
                case RewardType.DiscountRate:
                    // The value is divided by 100, turning a percentage such as 15 into a rate of
                    // 0.15.
                    return Reward.DiscountRate(source.RewardId, source.Name, source.Value.Value / 100);
                case RewardType.NamedDiscount:
                    return Reward.NamedDiscount(source.RewardId, source.Name, source.Code);
                case RewardType.Offer:
                    return Reward.Offer(source.RewardId, source.Name, source.Code);
                // Any other type value throws an ArgumentException without a message.
                default:
                    throw new ArgumentException();
            }
        }
    }
}
