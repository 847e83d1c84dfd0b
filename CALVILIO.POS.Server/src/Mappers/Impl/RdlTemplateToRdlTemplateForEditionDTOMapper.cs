/*
 * Builds the DTO for the print template editor. It carries the template's own fields and print
 * options, plus the choices the editor offers: all stored bodies, available language names,
 * installed printers, every LinesOrderType value and all stored digital menus. Language codes are
 * shown as names through the converter. The digital menu linked by GlobalId in the template's
 * parameters is looked up among the stored menus. The edition-DTO-to-template mapper reverses
 * this, reading back the body file name, the language name and the chosen menu's GlobalId.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Printing;
using System;
using System.Linq;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class RdlTemplateToRdlTemplateForEditionDTOMapper : IMapper<RdlTemplate, RdlTemplateForEditionDTO>
    {
        private readonly IRdlBodyRepository repository;
        private readonly IPrinterManager printerManager;
        private readonly ILanguageNameConverter converter;
        private readonly ILanguageProvider languageProvider;
        private readonly IMapper<RdlBody, RdlBodyDTO> bodyMapper;
        private readonly IDigitalMenuRepository digitalMenuRepository;
        private readonly IMapper<DigitalMenu, DigitalMenuInListDTO> digitalMenuMapper;

        public RdlTemplateToRdlTemplateForEditionDTOMapper(
            IRdlBodyRepository repository,
            IPrinterManager printerManager,
            ILanguageNameConverter converter,
            ILanguageProvider languageProvider,
            IMapper<RdlBody, RdlBodyDTO> bodyMapper,
            IDigitalMenuRepository digitalMenuRepository,
            IMapper<DigitalMenu, DigitalMenuInListDTO> digitalMenuMapper
            )
        {
            this.repository = repository;
            this.languageProvider = languageProvider;
            this.bodyMapper = bodyMapper;
            this.digitalMenuRepository = digitalMenuRepository;
            this.digitalMenuMapper = digitalMenuMapper;
            this.converter = converter;
            this.printerManager = printerManager;
        }
        public RdlTemplateForEditionDTO Map(RdlTemplate source)
        {
            // Each code the language provider reports becomes its display name, the same form used
            // for Language below, so the current language can be matched in this list.
            var availableLanguages = languageProvider.GetAvailableLanguageCodes().Select(x => converter.GetName(x)).ToArray();
            // Fetched once and used both to find the linked menu and to fill ExistingDigitalMenus.
            var existingDigitalMenus = digitalMenuRepository.FindAll();
            // Null when no stored menu has the GlobalId saved in the template's parameters.
            var defaultDigitalMenu = existingDigitalMenus.FirstOrDefault(d => d.GlobalId.Equals(source.Parameters.CreateStandardInvoiceDigitalMenuGlobaId));
            // Body is built from the template's own Description and its body's FileName rather
            // than through bodyMapper, while ExistingBodies maps every stored body.
            // ExistingLinesOrderTypes lists every value of the enum. When no menu matched,
            // CreateStandardInvoiceDigitalMenu is an empty DTO rather than null, so code reading
            // its GlobalId does not fail on null.
            return new RdlTemplateForEditionDTO
            {
                Id = source.Id,
                Body = new RdlBodyDTO
                {
                    Description = source.Description,
                    FileName = source.Body.FileName,
                },
                ExistingBodies = repository.FindAll().Select(x => bodyMapper.Map(x)).ToArray(),
                Name = source.Name,
                Language = converter.GetName(source.LanguageCode),
                AvailableLanguages = availableLanguages,
                RdlFooterXmlContent = source.Footer.Content,
                RdlHeaderXmlContent = source.Header.Content,
                ShowFreeLines = source.Parameters.ShowFreeLines,
                ShowFreeLinesText = source.Parameters.ShowFreeLinesText,
                ShowTime = source.Parameters.ShowTime,
                ShowTableCompanions = source.Parameters.ShowTableCompanions,
                ShowTicketLineNotes = source.Parameters.ShowTicketLineNotes,
                ShowTicketId = source.Parameters.ShowTicketId,
                ShowDocumentLocation = source.Parameters.ShowDocumentLocation,
                ShowReference = source.Parameters.ShowReference,
                ShowVatCode = source.Parameters.ShowVatCode,
                ConsolidateLines = source.Parameters.ConsolidateLines,
                InstalledPrinters = printerManager.GetInstalledPrinters(),
                ShowMenuLines = source.Parameters.ShowMenuLines,
                ExistingLinesOrderTypes = Enum.GetValues(typeof(LinesOrderType)).Cast<LinesOrderType>().ToArray(),
                LinesOrder = source.Parameters.LinesOrder,
                ShowDeliveryNoteDetailsInInvoice = source.Parameters.ShowDeliveryNoteDetailsInInvoice,
                ShowUserName = source.Parameters.ShowUserName,
                ShowAllPrepayments = source.Parameters.ShowAllPrepayments,
                ShowConsumedCouponInLine = source.Parameters.ShowConsumedCouponInLine,
                ShowRegisteredTip = source.Parameters.ShowRegisteredTip,
                ExistingDigitalMenus = existingDigitalMenus.Select(d => digitalMenuMapper.Map(d)).ToArray(),
                ShowCreateStandardInvoiceQR = source.Parameters.ShowCreateStandardInvoiceQR,
                CreateStandardInvoiceDigitalMenu = defaultDigitalMenu != null ? digitalMenuMapper.Map(defaultDigitalMenu) : new DigitalMenuInListDTO(),
                HidePrices = source.Parameters.HidePrices
            };
        }
    }
}
