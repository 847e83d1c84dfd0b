/*
 * Builds the edit form for a digital menu. The form holds the menu's own fields, its categories
 * and its three price lists, each passed through the injected mappers. It adds every category and
 * price list held by the repositories as choices, a smart-menu URL built from server settings
 * loaded on each call, and the current machine's id to compare with the owner. It also sets a flag
 * that is true when any workplace has smart-menu payment enabled.
 */
using System.Linq;
using System.Web;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DigitalMenuToDigitalMenuForEditionDTOMapper : IMapper<DigitalMenu, DigitalMenuForEditionDTO>
    {
        /// <summary>
        /// One category mapper serves three places: the menu's own categories, the full category
        /// list and the suggested category. A change to its output therefore alters all three in
        /// the form.
        /// </summary>
        private readonly IMapper<Category, CategoryInListDTO> mapper;
        private readonly ICategoryRepository categoryRepository;
        private readonly IPriceListRepository priceListRepository;
        private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;
        /// <summary>
        /// Read through Load at the start of each Map call; nothing is cached between calls.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;
        /// <summary>
        /// Its result is placed beside the menu's stored OwnerMachineId so the edit view can tell
        /// whether this machine owns the menu.
        /// </summary>
        private readonly IMachineIdGenerator machineIdGenerator;
        private readonly IWorkplaceRepository workplaceRepository;

        public DigitalMenuToDigitalMenuForEditionDTOMapper(IMapper<Category, CategoryInListDTO> mapper,
                                                           ICategoryRepository categoryRepository,
                                                           IPriceListRepository priceListRepository,
                                                           IMapper<PriceList, PriceListInListDTO> priceListMapper,
                                                           IObjectPersister<ServerSettings> settingsStore,
                                                           IMachineIdGenerator machineIdGenerator,
                                                           IWorkplaceRepository workplaceRepository
            )
        {
            this.mapper             = mapper;
            this.categoryRepository = categoryRepository;
            this.priceListRepository = priceListRepository;
            this.priceListMapper    = priceListMapper;
            this.settingsStore       = settingsStore;
            this.machineIdGenerator = machineIdGenerator;
            this.workplaceRepository = workplaceRepository;
        }

        /// <summary>
        /// Fills the edit view with the menu plus every category and price list to choose from.
        /// </summary>
        public DigitalMenuForEditionDTO Map(DigitalMenu source)
        {
            // Loaded once per call and used only to build the smart-menu URL from the menu's
            // GlobalId.
            ServerSettings ss = settingsStore.Load();

            // Each call reads every category, price list and workplace, so the cost grows with the
            // catalogue size. SmartMenuPaymentEnabled is true as soon as one workplace reports any
            // payment option enabled, and false when there are no workplaces. The suggested
            // category and both additional price lists go straight to their mappers.
            return new DigitalMenuForEditionDTO
            {
                Id = source.Id,
                Name = source.Name,
                Description = source.Description,
                FooterText = source.FooterText,
                HeaderImage = source.HeaderImage,
                Categories = source.Categories.Select(mapper.Map).ToArray(),
                ExistingCategories = categoryRepository.FindAll().Select(mapper.Map).ToArray(),
                PriceList = priceListMapper.Map(source.PriceList),
                AdditionalPriceList1 = priceListMapper.Map(source.AdditionalPriceList1),
                AdditionalPriceList2 = priceListMapper.Map(source.AdditionalPriceList2),
                ExistingPriceLists = priceListRepository.FindAll().Select(priceListMapper.Map).ToArray(),
                Color = source.Color,
                BackColor = source.BackColor,
                CSSContent = source.CSSContent,
                SmartMenuUrl = ss.GetSmartMenuUrl(source.GlobalId),
                ShowAddins = source.ShowAddins,
                ShowAllergens = source.ShowAllergens,
                OwnerMachineId = source.OwnerMachineId,
                ExpectedOwnerMachineId = machineIdGenerator.Generate(),

                PaymentConfirmationText = source.PaymentConfirmationText,
                SmartMenuPaymentEnabled = workplaceRepository.FindAll().Any(w => w.SmartMenuPaymentSettings.IsAnyEnabled),

                SuggestedCategory = mapper.Map(source.SuggestedCategory),
                SuggestedCategoryInfoText = source.SuggestedCategoryInfoText,
                
                TermsAndConditions = source.TermsAndConditions,
                
                ISOCode            = source.ISOCode
            };
        }
    }
}
