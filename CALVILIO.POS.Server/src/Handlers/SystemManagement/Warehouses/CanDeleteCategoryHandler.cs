/*
 * Decides whether one category may be deleted by looking for references to it in three places: the
 * groups of saleable menus, the category lists of digital menus, and the TicketBAI surcharge
 * category of each workplace. Each reference found adds one localized line to the reason text. The
 * response marks the category deletable only when none of the three checks matches.
 */
using System.Linq;
using System.Text;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    public class CanDeleteCategoryHandler : AutoCommitMessageHandler<CanDeleteCategoryRequest>
    {
        private readonly IProductRepository productRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly IDigitalMenuRepository digitalMenuRepository;
        private readonly IWorkplaceRepository workplaceRepository;

        public CanDeleteCategoryHandler(
            IProductRepository productRepository,
            ICategoryRepository categoryRepository,
            IDigitalMenuRepository digitalMenuRepository,
            IWorkplaceRepository workplaceRepository)
        {
            this.productRepository = productRepository;
            this.categoryRepository = categoryRepository;
            this.digitalMenuRepository = digitalMenuRepository;
            this.workplaceRepository = workplaceRepository;
        }

        protected override AbstractMessage Process(CanDeleteCategoryRequest request)
        {
            // The loaded entity is what the menu-group and digital-menu checks compare against
            // with ==, while the workplace check below compares only its Id.
            var category = categoryRepository.FindById(request.Id);

            // All digital menus, saleable menus and workplaces are loaded in full and searched in
            // memory. All three checks run even when an earlier one has already matched.
            var digitalMenus = digitalMenuRepository.FindAll();
            var saleableMenus = productRepository.FindSaleableMenus();
            var workplaces = workplaceRepository.FindAll();

            var hasProductDefinedInMenus = saleableMenus.Any(x => x.Groups.Any(g => g.ItemsCategory == category));
            var hasProductDefinedInSmartMenu = digitalMenus.Any(x => x.Categories.Any(c => c == category));
            var hasProductDefinedInTicketBAISettings = workplaces.Any(x => x.TicketBAISettings.SurchargeCategoryId == category.Id);

            // AppendLine puts each reason on its own line, and when no check matches the reason
            // stays an empty string. For example, a category used both in a menu group and in a
            // digital menu yields two lines and CanBeDeleted false.
            var messageBuilder = new StringBuilder();

            if (hasProductDefinedInMenus)
            {
                messageBuilder.AppendLine(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_CATEGORY_IS_IN_MENU_ROLES));
            }

            if (hasProductDefinedInSmartMenu)
            {
                messageBuilder.AppendLine(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_CATEGORY_IS_IN_SMART_MENU));
            }

            if (hasProductDefinedInTicketBAISettings)
            {
                messageBuilder.AppendLine(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_CATEGORY_IS_IN_TICKET_BAI_SETTINGS));
            }
            
            return new CanDeleteCategoryResponse
                       {
                           CanBeDeleted = !hasProductDefinedInMenus && !hasProductDefinedInSmartMenu && !hasProductDefinedInTicketBAISettings,
                           Reason = messageBuilder.ToString()
                       };
        }

    }
}
