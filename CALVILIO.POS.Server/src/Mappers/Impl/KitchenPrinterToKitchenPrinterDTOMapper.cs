/*
 * Builds the form data for editing a kitchen printer. It copies the printer's print flags, maps
 * its preparation types and sale centers through injected mappers, and attaches both the printer's
 * current print template and the full list of stored templates. Each call to Map reads every
 * template from the repository, so the offered choices reflect what is stored at that moment.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Fills the editing form from a printer, including every stored print template so the form can
    /// offer them as choices.
    /// </summary>
    public class KitchenPrinterToKitchenPrinterDTOMapper : IMapper<KitchenPrinter, KitchenPrinterForEditionDTO>
    {
        /// <summary>
        /// Preparation-type mapper, used for both the PreparationTypes and
        /// AdditionalPreparationTypes lists.
        /// </summary>
        private readonly IMapper<PreparationType, PreparationTypeInListDTO> mapper;
        private readonly IMapper<SaleCenter, SaleCenterInListDTO> saleCenterMapper;
        /// <summary>
        /// Queried through FindAll on every Map call to fill the list of selectable templates.
        /// </summary>
        private readonly IKitchenPrintTemplateRepository kitchenPrintTemplateRepository;
        /// <summary>
        /// Maps both the offered template list and the printer's own assigned template, so the two
        /// share one DTO shape.
        /// </summary>
        private readonly IMapper<KitchenPrintTemplate, KitchenPrintTemplateInListDTO> kitchenPrintTemplateMapper;

        public KitchenPrinterToKitchenPrinterDTOMapper(
            IMapper<PreparationType, PreparationTypeInListDTO> mapper,
            IMapper<SaleCenter, SaleCenterInListDTO> saleCenterMapper,
            IKitchenPrintTemplateRepository kitchenPrintTemplateRepository,
            IMapper<KitchenPrintTemplate, KitchenPrintTemplateInListDTO> kitchenPrintTemplateMapper)
        {
            this.mapper = mapper;
            this.saleCenterMapper = saleCenterMapper;
            this.kitchenPrintTemplateRepository = kitchenPrintTemplateRepository;
            this.kitchenPrintTemplateMapper = kitchenPrintTemplateMapper;
        }

        public KitchenPrinterForEditionDTO Map(KitchenPrinter source)
        {
            // Only an explicit true for ValidForAllSaleCenters replaces the stored sale centers
            // with an empty array. For example, a printer valid for all centers that still holds
            // two stored centers sends none, while any other value maps each stored center.
            // KitchenPrintTemplate stays null when no template is assigned, and the template
            // mapper is not called for it.
            KitchenPrinterForEditionDTO kitchenPrinterDTO = new KitchenPrinterForEditionDTO
            {
                Name = source.Name,
                SystemPrinter = source.SystemPrinter,
                PreparationTypes = source.PreparationTypes.Select(x => mapper.Map(x)).ToArray(),
                PrintCancellations = source.PrintCancellations,
                PrintCancellationReason = source.PrintCancellationReason,
                PrintMovements = source.PrintMovements,
                PrintOrders = source.PrintOrders,
                PrintRequests = source.PrintRequests,
                PrintRequestedCourses = source.PrintRequestedCourses,
                PrintSalesOrderInfo = source.PrintSalesOrderInfo,
                ValidForAllSaleCenters = source.ValidForAllSaleCenters,
                ValidSaleCenters = source.ValidForAllSaleCenters == true ? new SaleCenterInListDTO[0] : source.ValidSaleCenters.Select(x => saleCenterMapper.Map(x)).ToArray(),
                AdditionalPreparationTypes = source.AdditionalPreparationTypes.Select(mapper.Map).ToArray(),
                KitchenValidPrintTemplates = kitchenPrintTemplateRepository.FindAll().Select(kitchenPrintTemplateMapper.Map).ToArray(),
                KitchenPrintTemplate = source.KitchenPrintTemplate is not null ? kitchenPrintTemplateMapper.Map(source.KitchenPrintTemplate) : null
            };

            return kitchenPrinterDTO;
        }
    }
}
