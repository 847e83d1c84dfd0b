/*
 * Saves an offer from its edit DTO. It loads the stored offer, or makes a new one when the id is
 * 0, copies the fields and a freshly built strategy onto it, replaces its POS groups and stores
 * it. After storing, all-tickets offers are removed from customers, the translated name is saved
 * under a key built from the offer id, and an audit event is written.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Offers;

using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

public class SaveOfferHandler : AutoCommitMessageHandler<SaveOfferRequest>
{
    private readonly IAuditEventDAO audit;
    private readonly IOfferRepository repository;
    private readonly IPosGroupRepository posGroupRepository;
    private readonly ITranslatableStringDAO translatableStringDAO;

    public SaveOfferHandler (IAuditEventDAO audit, IOfferRepository repository, IPosGroupRepository posGroupRepository, ITranslatableStringDAO translatableStringDAO)
    {
        this.audit = audit;
        this.repository = repository;
        this.posGroupRepository = posGroupRepository;
        this.translatableStringDAO = translatableStringDAO;
    }

    protected override AbstractMessage Process(SaveOfferRequest request)
    {
        var offer = this.GetOrCreateOffer(request.Data.Id);

        // Everything is copied onto the entity before Save. POS groups are resolved through the
        // repository rather than taken from the DTO.
        UpdateOffer(offer, request.Data);
        this.UpdatePosGroups(offer, request.Data);

        this.repository.Save(offer);

        // Offers for all tickets are detached from customers (who hold only offers for selected
        // customers) after every save, not only when the mode changes.
        if (offer.ApplicationMode == OfferApplicationMode.AllTickets)
        {
            this.repository.RemoveFromCustomers(offer);
        }

        // This runs after Save, so the key uses the id the offer has after storing. The callback
        // lets the DAO assign offer.Name.
        this.translatableStringDAO.Save(DBTranslationKeys.OfferName(offer.Id), request.Data.Name,
                       x => offer.Name = x
                   );

        this.audit.Register(Audit.Event(AuditEventType.Offer_Save, request)
                                .Text(Msg.MSG_OFFER_SAVED, Audit.String(offer))
                                .Details(Audit.Details(offer)));

        return new SaveOfferResponse();
    }

    /// <summary>
    /// Groups are looked up by id, and ids that find nothing are dropped without error. The list is
    /// then cleared and refilled, so the DTO replaces the old groups rather than adding to them.
    /// For example, ids 3 and 9, where 9 no longer exists, leave only group 3.
    /// </summary>
    private void UpdatePosGroups(Offer offer, Bus.SystemManagement.DTOs.OfferForEditionDTO data)
    {
        var posGroups = data.ValidPosGroups.Select(x => this.posGroupRepository.FindById(x.Id)).Where(x => x != null).ToArray();

        offer.ValidForAllPosGroups = data.ValidForAllPosGroups;
        offer.ClearPosGroups();
        offer.AddPosGroups(posGroups);
    }

    /// <summary>
    /// Copies the fields and the schedule one by one, then builds a new strategy from the offer
    /// type. Any type other than DirectDiscount or FixedPrice falls through to the pack strategy.
    /// </summary>
    public static void UpdateOffer(Offer offer, Bus.SystemManagement.DTOs.OfferForEditionDTO data)
    {
        // Only the default text of the translatable name is kept on the entity; the handler saves
        // the translations separately.
        offer.Name = data.Name.DefaultValue;
        offer.Code = data.Code;
        offer.FromDate = data.From;
        offer.ToDate = data.To;
        offer.MaxApplicationsPerTicket = data.MaxApplicationsPerTicket;
        offer.Schedule.Monday = data.Schedule.Monday;
        offer.Schedule.Tuesday = data.Schedule.Tuesday;
        offer.Schedule.Wednesday = data.Schedule.Wednesday;
        offer.Schedule.Thursday = data.Schedule.Thursday;
        offer.Schedule.Friday = data.Schedule.Friday;
        offer.Schedule.Saturday = data.Schedule.Saturday;
        offer.Schedule.Sunday = data.Schedule.Sunday;
        offer.Schedule.StartTime = data.Schedule.StartTime;
        offer.Schedule.EndTime = data.Schedule.EndTime;
        offer.ApplicationMode = data.ApplicationMode;

        if (data.Type == OfferType.DirectDiscount)
        {
            offer.Strategy = CreateDiscountStrategy(data);
        }
        else if (data.Type == OfferType.FixedPrice)
        {
            offer.Strategy = CreateFixedPriceStrategy(data);
        }
        else
        {
            offer.Strategy = CreatePackStrategy(data);
        }
    }

    private static IOfferStrategy CreateDiscountStrategy(Bus.SystemManagement.DTOs.OfferForEditionDTO data)
    {
        // In rate mode the entered value is divided by 100. In other modes the amount passes
        // through unchanged.
        var discount = data.DiscountMode == DiscountMode.Rate
                           ? data.DiscountPercentageOrCash / 100
                           : data.DiscountPercentageOrCash;

        return new DiscountStrategy(data.SourceSaleFormats.Select(x =>
                                                                     x.Id).ToArray(), data.RequiredSourceQuantity, discount, data.DiscountMode, data.ApplyBy, data.TargetSelection)
        ;
    }

    private static IOfferStrategy CreateFixedPriceStrategy(Bus.SystemManagement.DTOs.OfferForEditionDTO data)
    {
        // Only price rows that have a value enter the dictionary, keyed by price list id, so blank
        // rows are skipped. Two rows with the same price list id make ToDictionary throw.
        return new FixedPriceStrategy(data.SourceSaleFormats.Select(x =>
                                                                    x.Id).ToArray(), data.RequiredSourceQuantity, data.FixedPrices.Where(x =>
                                                                                                                                             x.Price.
                                                                                                                                                    HasValue).ToDictionary(x =>
                                                                                                                                                                               x.PriceListId, x =>
                                                                                                                                                                                                  x.Price.Value));
    }

    private static IOfferStrategy CreatePackStrategy(Bus.SystemManagement.DTOs.OfferForEditionDTO data)
    {
        // This is the same rate conversion as in the direct discount strategy.
        var discount = data.DiscountMode == DiscountMode.Rate
                           ? data.DiscountPercentageOrCash / 100
                           : data.DiscountPercentageOrCash;

        // This strategy takes both source and target sale formats. Its Type is set from the DTO,
        // so the offer type that led to this branch is kept.
        return new PackStrategy(data.SourceSaleFormats.Select(x =>
                                                                              x.Id).ToArray(), data.RequiredSourceQuantity, data.TargetSaleFormats.Select(x =>
                                                                                                                                                              x.Id).ToArray(), data.MaxTargetQuantity, discount, data.DiscountMode, data.TargetSelection)
        {
            Type = data.Type
        };
    }

    /// <summary>
    /// An id of 0 marks an unsaved offer and yields a new entity. Any other id loads the stored
    /// offer.
    /// </summary>
    private Offer GetOrCreateOffer(int offerId)
    {
        if (offerId == 0)
        {
            return new Offer();
        }

        return this.repository.FindById(offerId);
    }
}
