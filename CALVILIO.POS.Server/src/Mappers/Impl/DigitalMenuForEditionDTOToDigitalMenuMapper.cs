/*
 * Applies an edited digital menu DTO onto a domain digital menu. When the DTO id is 0 it creates a
 * new menu owned by the DTO's machine id; otherwise it loads the stored menu and updates it. Text
 * fields are trimmed, price lists and categories are resolved by id through their repositories,
 * and the global id is read from the smart menu URL's query string. The returned entity is not
 * saved here.
 */
using System;
using System.Linq;
using System.Web;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DigitalMenuForEditionDTOToDigitalMenuMapper : IMapper<DigitalMenuForEditionDTO, DigitalMenu>
    {
        private readonly IDigitalMenuRepository repository;
        private readonly ICategoryRepository    categoryRepository;
        private readonly IPriceListRepository   priceListRepository;

        public DigitalMenuForEditionDTOToDigitalMenuMapper(IDigitalMenuRepository repository,
                                                           ICategoryRepository categoryRepository,
                                                           IPriceListRepository priceListRepository
            )
        {
            this.repository         = repository;
            this.categoryRepository = categoryRepository;
            this.priceListRepository = priceListRepository;
        }

        public DigitalMenu Map(DigitalMenuForEditionDTO source)
        {
            // An id of 0 marks a menu not yet stored; any other id is looked up, so that menu's
            // existing state is overwritten field by field.
            var digitalMenu = source.Id == 0
                                  ? new DigitalMenu (source.OwnerMachineId)
                                  : repository.FindById(source.Id);

            digitalMenu.Name                    = source.Name.Trim();
            digitalMenu.Description             = source.Description.Trim();
            digitalMenu.FooterText              = source.FooterText.Trim();
            digitalMenu.HeaderImage             = source.HeaderImage;
            // The main price list takes the lookup result as is, while the two additional price
            // lists fall back to PriceList.Null when not found.
            digitalMenu.PriceList               = priceListRepository.FindById(source.PriceList.Id);
            digitalMenu.AdditionalPriceList1    = priceListRepository.FindById(source.AdditionalPriceList1.Id) ?? Domain.Restaurant.PriceList.Null;
            digitalMenu.AdditionalPriceList2    = priceListRepository.FindById(source.AdditionalPriceList2.Id) ?? Domain.Restaurant.PriceList.Null;
            digitalMenu.ShowAddins              = source.ShowAddins;
            digitalMenu.ShowAllergens           = source.ShowAllergens;
            digitalMenu.PaymentConfirmationText = source.PaymentConfirmationText;
            digitalMenu.TermsAndConditions      = source.TermsAndConditions;
            digitalMenu.Color                   = source.Color;
            digitalMenu.BackColor               = source.BackColor;
            digitalMenu.CSSContent              = source.CSSContent;
            digitalMenu.ISOCode                 = source.ISOCode;

            // new Uri requires an absolute URL and throws otherwise. The global id is the value of
            // the id query parameter: a URL ending in ?id=abc gives "abc", and a URL without that
            // parameter gives null from Get.
            var query = HttpUtility.ParseQueryString(new Uri(source.SmartMenuUrl).Query);
            digitalMenu.GlobalId = query.Get("id");

            // Categories are fetched in one query and keyed by id, so the DTO's list can be
            // filtered to those that still exist while keeping the DTO's order.
            var newCategories = categoryRepository
                                .FindByIds(source.Categories.Select(x => x.Id).ToArray())
                                .ToDictionary(x => x.Id, x => x); 


            // Remove non-existent category references
            digitalMenu.SetCategories(source.Categories
                                    .Where(x => newCategories.ContainsKey(x.Id))
                                    .Select(x => newCategories[x.Id]));

            // The suggested category is looked up without a fallback, and its info text is trimmed
            // like the other text fields.
            digitalMenu.SuggestedCategory = categoryRepository.FindById(source.SuggestedCategory.Id);
            digitalMenu.SuggestedCategoryInfoText = source.SuggestedCategoryInfoText.Trim();

            return digitalMenu;
        }
    }
}
