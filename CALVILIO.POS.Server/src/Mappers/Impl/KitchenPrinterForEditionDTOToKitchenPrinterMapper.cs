/*
 * Rebuilds a KitchenPrinter from its editing DTO. The DTO refers to preparation types, a print
 * template and sale centers only by id, so each one is looked up in its repository and the stored
 * entity is passed to the new printer. The flag values are then copied, and the printer's sale
 * centers are replaced with the ones that were found.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class KitchenPrinterForEditionDTOToKitchenPrinterMapper : IMapper<KitchenPrinterForEditionDTO, KitchenPrinter>
    {
        private readonly IPreparationTypeRepository repository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IKitchenPrintTemplateRepository kitchenPrintTemplateRepository;

        public KitchenPrinterForEditionDTOToKitchenPrinterMapper(IPreparationTypeRepository repository, ISaleCenterRepository saleCenterRepository, IKitchenPrintTemplateRepository kitchenPrintTemplateRepository)
        {
            this.repository = repository;
            this.saleCenterRepository = saleCenterRepository;
            this.kitchenPrintTemplateRepository = kitchenPrintTemplateRepository;
        }

        public KitchenPrinter Map(KitchenPrinterForEditionDTO source)
        {
            // All preparation types are read once. Both selections below filter this same
            // in-memory list, so an id in the DTO that matches no stored type is dropped without
            // an error.
            var preparationTypes = repository.FindAll();
            // The id array is rebuilt inside the lambda for each stored type. The result keeps the
            // repository's order, not the DTO's. A stored type appears at most once even if its id
            // repeats in the DTO.
            var preparationTypesSelected = preparationTypes.Where(x => x.Id.IsIn(source.PreparationTypes.Select(y => y.Id).ToArray())).ToArray();
            var additionalPreparationTypesSelected = preparationTypes.Where(x => x.Id.IsIn(source.AdditionalPreparationTypes.Select(y => y.Id).ToArray())).ToArray();

            // The template is only looked up when the DTO carries a template with a non-null id.
            // In every other case the printer is created with a null template.
            KitchenPrintTemplate template = source.KitchenPrintTemplate?.Id is not null ? kitchenPrintTemplateRepository.FindById(source.KitchenPrintTemplate!.Id) : null;

            KitchenPrinter kitchenPrinter = new KitchenPrinter(source.Name, source.SystemPrinter, preparationTypesSelected, template, additionalPreparationTypesSelected)
            {
                PrintCancellations = source.PrintCancellations,
                PrintCancellationReason = source.PrintCancellationReason,
                PrintMovements = source.PrintMovements,
                PrintOrders = source.PrintOrders,
                PrintRequests = source.PrintRequests,
                PrintRequestedCourses = source.PrintRequestedCourses,
                PrintSalesOrderInfo = source.PrintSalesOrderInfo,
                ValidForAllSaleCenters = source.ValidForAllSaleCenters
            };

            // Each sale center is fetched by id, and ids the repository does not return are
            // discarded. For example, three ids where one no longer exists give two centers.
            SaleCenter[] validSaleCenters = source.ValidSaleCenters.Select(x => saleCenterRepository.FindById(x.Id)).Where(x => x is not null).ToArray();

            // Clearing first means the printer ends up with exactly validSaleCenters, whatever
            // centers it held after construction. ValidForAllSaleCenters is set separately and is
            // not changed by this.
            kitchenPrinter.ClearAllSaleCenters();
            kitchenPrinter.AddSaleCenters(validSaleCenters);

            return kitchenPrinter;
        }
    }
}
