/*
 * Fetches a loyalty program member from the loyalty API and drops rewards whose code no longer
 * matches a valid local named discount or offer. Every named discount and every offer is loaded
 * from the repositories for this check. Rewards of any other type pass through unfiltered.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Common.Loyalty;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Services.Impl;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class FindLoyaltyMemberHandler : AutoCommitMessageHandler<FindLoyaltyMemberRequest>
	{
		private readonly ILoyaltyAPI loyaltyAPI;
		private readonly IOfferRepository offerRepository;
		private readonly INamedDiscountRepository discountRepository;

		public FindLoyaltyMemberHandler(ILoyaltyAPI loyaltyAPI, IOfferRepository offerRepository, INamedDiscountRepository discountRepository)
		{
			this.offerRepository = offerRepository;
			this.loyaltyAPI = loyaltyAPI;
			this.discountRepository = discountRepository;
		}

		protected override AbstractMessage Process(FindLoyaltyMemberRequest request)
		{
			LoyaltyProgramMemberDTO loyaltyMember = loyaltyAPI.GetMember(request.MemberId);
			// Both lists are loaded once per request and shared by every reward check, rather than
			// queried again for each reward.
			IList<NamedDiscount> discounts = discountRepository.FindAll();
			IEnumerable<Offer> offers = offerRepository.FindAll();
			// The filtered rewards replace the Rewards array on the member DTO returned by the
			// API, in their original order.
			loyaltyMember.Rewards = loyaltyMember.Rewards.Where(reward => IsValidReward(reward, discounts, offers)).ToArray();

			return new FindLoyaltyMemberResponse
			{
				LoyaltyMember = loyaltyMember
			};
		}

		/// <summary>
		/// A NamedDiscount reward is kept only if GetValidNamedDiscountByCode finds its code, and
		/// an Offer reward only if GetValidOfferByCode finds it. Any other type returns true. For
		/// example, an Offer reward whose code matches no valid offer gives false and is dropped.
		/// </summary>
		private static bool IsValidReward(RewardDTO reward, IEnumerable<NamedDiscount> discounts, IEnumerable<Offer> offers)
		{
			return (reward.Type == RewardType.NamedDiscount)
				? LoyaltyService.GetValidNamedDiscountByCode(reward.Code, discounts).HasValue
				: (reward.Type != RewardType.Offer || LoyaltyService.GetValidOfferByCode(reward.Code, offers).HasValue);
		}
	}
}
