/*
 * Turns a custom action button into its list row. The displayed Command is the raw command for
 * External buttons, and otherwise the name of the payment method, named discount, price list or
 * offer that ArgumentId refers to. Text is copied as stored, without the translation lookup the
 * edition mapper performs.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class CustomActionButtonToCustomActionButtonInListDTOMapper : IMapper<CustomActionButton, CustomActionButtonInListDTO>
    {
        private readonly IPaymentMethodRepository methodRepository;
        private readonly IOfferRepository offerRepository;
        private readonly INamedDiscountRepository namedDiscountRepository;
        private readonly IPriceListRepository priceListRepository;

        public CustomActionButtonToCustomActionButtonInListDTOMapper(IPaymentMethodRepository methodRepository, IOfferRepository offerRepository, INamedDiscountRepository namedDiscountRepository, IPriceListRepository priceListRepository)
        {
            this.methodRepository = methodRepository;
            this.offerRepository = offerRepository;
            this.namedDiscountRepository = namedDiscountRepository;
            this.priceListRepository = priceListRepository;
        }

        public CustomActionButtonInListDTO Map(CustomActionButton source)
        {
            return new CustomActionButtonInListDTO
                {
                    Id = source.Id,
                    Text = source.Text,
                    Command = GetCommand(source),
                    ActionType = source.ActionType
                };
        }

        /// <summary>
        /// Queries the matching repository once per button. For any type other than External,
        /// ArgumentId.Value throws InvalidOperationException when ArgumentId is null. Any
        /// ActionType without a case, including an undefined enum value, ends in
        /// ArgumentOutOfRangeException, so a new CustomActionType member needs a case here before
        /// buttons of that type can be listed.
        /// </summary>
        private string GetCommand(CustomActionButton source)
        {
            switch (source.ActionType)
            {
                case CustomActionType.External:
                    return source.Command;

                case CustomActionType.DirectPayment:
                    return methodRepository.FindById(source.ArgumentId.Value).Name;

                case CustomActionType.NamedDiscount:
                    return namedDiscountRepository.FindById(source.ArgumentId.Value).Name;

                case CustomActionType.PriceList:
                    return priceListRepository.FindById(source.ArgumentId.Value).Name;

                case CustomActionType.Offer:
                    return offerRepository.FindById(source.ArgumentId.Value).Name;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
