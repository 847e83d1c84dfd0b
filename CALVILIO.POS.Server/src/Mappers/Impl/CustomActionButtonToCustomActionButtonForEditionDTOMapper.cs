/*
 * Builds the edit-screen model of a custom action button, combining the button's own values with
 * every choice its editor can offer. Map loads all payment methods, named discounts and price
 * lists, but only offers whose application mode is AllTickets. Each item is turned into its list
 * DTO by the matching injected mapper. The button's single ArgumentId is then looked up in each of
 * these four lists to preselect the referenced item, and an empty DTO is used where nothing
 * matches.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class CustomActionButtonToCustomActionButtonForEditionDTOMapper : IMapper<CustomActionButton, CustomActionButtonForEditionDTO>
    {
        private readonly IPaymentMethodRepository methodRepository;
        private readonly IMapper<PaymentMethod, PaymentMethodInListDTO> methodMapper;
        private readonly IOfferRepository offerRepository;
        private readonly IMapper<Offer, OfferInListDTO> offerMapper;
        private readonly IPriceListRepository priceListRepository;
        private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;
        private readonly INamedDiscountRepository namedDiscountRepository;
        private readonly IMapper<NamedDiscount, NamedDiscountInListDTO> namedDiscountMapper;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public CustomActionButtonToCustomActionButtonForEditionDTOMapper(IPaymentMethodRepository methodRepository, IMapper<PaymentMethod, PaymentMethodInListDTO> methodMapper, IOfferRepository offerRepository, IMapper<Offer, OfferInListDTO> offerMapper, IPriceListRepository priceListRepository, IMapper<PriceList, PriceListInListDTO> priceListMapper, INamedDiscountRepository namedDiscountRepository, IMapper<NamedDiscount, NamedDiscountInListDTO> namedDiscountMapper, ITranslatableStringDAO translatableStringDAO)
        {
            this.methodRepository = methodRepository;
            this.methodMapper = methodMapper;
            this.offerRepository = offerRepository;
            this.offerMapper = offerMapper;
            this.priceListRepository = priceListRepository;
            this.priceListMapper = priceListMapper;
            this.namedDiscountRepository = namedDiscountRepository;
            this.namedDiscountMapper = namedDiscountMapper;
            this.translatableStringDAO = translatableStringDAO;
        }

        /// <summary>
        /// Makes four FindAll calls on every invocation, so mapping several buttons reloads all
        /// candidate lists each time.
        /// </summary>
        public CustomActionButtonForEditionDTO Map(CustomActionButton source)
        {
            var paymentMethods = methodRepository.FindAll().Select(methodMapper.Map).ToArray();

            // Offers with any other application mode are absent here. A button whose ArgumentId
            // points at such an offer therefore gets an empty Offer DTO rather than that offer.
            var offers = offerRepository.FindAll().Where(x => x.ApplicationMode == OfferApplicationMode.AllTickets).Select(offerMapper.Map).ToArray();

            var namedDiscounts = namedDiscountRepository.FindAll().Select(namedDiscountMapper.Map).ToArray();

            var priceLists = priceListRepository.FindAll().Select(priceListMapper.Map).ToArray();

            // SingleOrDefault throws InvalidOperationException if two items in one list share the
            // ArgumentId; otherwise the ?? fallback gives an empty DTO, never null. The same
            // ArgumentId is matched against all four lists whatever the ActionType, so an id that
            // exists both as a payment method and as a price list selects both. Missing images
            // become empty byte arrays, and ExistingActionTypes lists every CustomActionType enum
            // value. Text is loaded through the translation DAO with a key built from the button
            // id, and the stored text is passed in as well.
            return new CustomActionButtonForEditionDTO
                {
                    Id = source.Id,
                    Text = translatableStringDAO.Load(DBTranslationKeys.CustomActionButtonText(source.Id), source.Text),
                    Command = source.Command,
                    LightImage = source.LightImage ?? new byte[0],
                    DarkImage = source.DarkImage ?? new byte[0],
                    ExistingActionTypes = Enum.GetValues(typeof (CustomActionType)).Cast<CustomActionType>().ToArray(),
                    ActionType = source.ActionType,
                    ExistingPaymentMethods = paymentMethods,
                    DirectPayment = paymentMethods.SingleOrDefault(x => x.Id == source.ArgumentId) ?? new PaymentMethodInListDTO(),
                    AllowAdvancedDirectPayment = source.AllowAdvancedDirectPayment,
                    ExistingNamedDiscounts = namedDiscounts,
                    NamedDiscount = namedDiscounts.SingleOrDefault(x => x.Id == source.ArgumentId) ?? new NamedDiscountInListDTO(),
                    ExistingOffers = offers,
                    Offer =  offers.SingleOrDefault(x => x.Id == source.ArgumentId) ?? new OfferInListDTO(),
                    ExistingPriceLists = priceLists,
                    PriceList = priceLists.SingleOrDefault(x => x.Id == source.ArgumentId) ?? new PriceListInListDTO(),
                    ShowUrlInEmbeddedViewer = source.ShowUrlInEmbeddedViewer
                };
        }
    }
}
