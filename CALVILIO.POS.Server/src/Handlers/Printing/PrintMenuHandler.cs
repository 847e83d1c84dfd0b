/*
 * Prints a menu from its group configurations. Groups are ordered by priority. Each group's
 * products are loaded from its configured category and sorted by the display order service. The
 * resulting lines are sent with the menu name to the menu printing service, together with the
 * printer name and copy count. The line building is a public static method that takes its
 * repositories and service as arguments, so it can be called without a handler instance. No audit
 * event is registered.
 */
namespace CALVILIO.POS.Server.Handlers.Printing {
    using System.Collections.Generic;
    using System.Linq;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.Messages;
    using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class PrintMenuHandler : AutoCommitMessageHandler<PrintMenuRequest> {
    
        private readonly IMenuPrintingService menuPrintingService;
        private readonly IProductRepository productRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly IDisplayOrderService displayOrderService;

        public PrintMenuHandler(IMenuPrintingService menuPrintingService, IDisplayOrderService displayOrderService, ICategoryRepository categoryRepository, IProductRepository productRepository) {
            this.menuPrintingService = menuPrintingService;
            this.displayOrderService = displayOrderService;
            this.categoryRepository = categoryRepository;
            this.productRepository = productRepository;
        }

        protected override AbstractMessage Process(PrintMenuRequest request) {          
            // The handler passes its own injected dependencies into the static builder.
            var lines = BuildMenuPrintDataLines(request.Menu.MenuGroups, this.categoryRepository, this.displayOrderService, this.productRepository);            
            
            this.menuPrintingService.PrintMenu(new MenuPrintData(request.Menu.MenuName, lines.ToArray()), request.PrinterName, request.Copies);
         
            return new PrintMenuResponse();
        }

        public static MenuPrintDataLine[] BuildMenuPrintDataLines(MenuGroupConfigurationDTO[] menuGroups, ICategoryRepository categoryRepository, IDisplayOrderService displayOrderService, IProductRepository productRepository) {

            var lines = new List<MenuPrintDataLine>();

            // OrderBy is stable, so groups with equal Priority keep their configured order. For
            // groups A, B and C with priorities 2, 1 and 2, the order is B, A, C.
            foreach (var group in menuGroups.OrderBy(g => g.Priority)) {
                var category = categoryRepository.FindById(group.ItemsCategoryId);
                // The category must be found, because its Id is read directly. Products are
                // fetched by that category and then reordered for its id by the display order
                // service.
                var groupItems = displayOrderService.SortCategoryProducts(category.Id, productRepository.FindByCategory(category).ToArray()).ToArray();

                // Each group adds exactly one line, labelled with the group's name rather than the
                // category's.
                lines.Add(new MenuPrintDataLine(group.GroupName, groupItems));
            }

            return lines.ToArray();
        }
    }
}
