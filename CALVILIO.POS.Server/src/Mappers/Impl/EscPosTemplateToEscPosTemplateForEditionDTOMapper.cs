/*
 * Builds the edit form for an ESC/POS print template. Besides copying name, language and every
 * print option from Parameters, it loads the choices the form offers: available language names,
 * existing configurations, installed printers, line order types and digital menus.
 * GetTemplateElements turns header and footer elements into DTOs through separate text and image
 * mappers. The two digital menu references, stored as GlobalIds, are resolved against menus loaded
 * once at the start, and a missing match becomes an empty DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Printing;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class EscPosTemplateToEscPosTemplateForEditionDTOMapper
    : IMapper<EscPosTemplate, EscPosTemplateForEditionDTO>
{
    private readonly IMapper<TemplateConfiguration, TemplateConfigurationInListDTO> configurationMapper;

    private readonly IMapper<TextElement, TemplateElementDTO> textElementMapper;

    private readonly IMapper<ImageElement, TemplateElementDTO> imageElementMapper;

    private readonly IMapper<DigitalMenu, DigitalMenuInListDTO> digitalMenuMapper;

    private readonly IPrinterManager printerManager;

    private readonly ILanguageNameConverter converter;

    private readonly ILanguageProvider languageProvider;

    private readonly IEscPosTemplateConfigurationRepository repository;

    private readonly IDigitalMenuRepository digitalMenuRepository;

    public EscPosTemplateToEscPosTemplateForEditionDTOMapper(
        IEscPosTemplateConfigurationRepository repository,
        IMapper<TemplateConfiguration, TemplateConfigurationInListDTO> configurationMapper,
        IMapper<TextElement, TemplateElementDTO> textElementMapper,
        IMapper<ImageElement, TemplateElementDTO> imageElementMapper,
        IPrinterManager printerManager,
        ILanguageNameConverter converter,
        ILanguageProvider languageProvider,
        IDigitalMenuRepository digitalMenuRepository,
        IMapper<DigitalMenu, DigitalMenuInListDTO> digitalMenuMapper)
    {
        this.repository = repository;

        this.languageProvider = languageProvider;

        this.digitalMenuRepository = digitalMenuRepository;

        this.digitalMenuMapper = digitalMenuMapper;

        this.converter = converter;

        this.printerManager = printerManager;

        this.imageElementMapper = imageElementMapper;

        this.textElementMapper = textElementMapper;

        this.configurationMapper = configurationMapper;
    }

    public EscPosTemplateForEditionDTO Map(EscPosTemplate source)
    {
        // Language codes are shown as names. Language below also goes through converter.GetName,
        // so the current value appears in the same form as the options.
        string[] availableLanguages = languageProvider
            .GetAvailableLanguageCodes()
            .Select(x => converter.GetName(x))
            .ToArray();

        // The menus are fetched once and reused for both GlobalId lookups and for
        // ExistingDigitalMenus, instead of three repository calls.
        IList<DigitalMenu> digitalMenus = digitalMenuRepository.FindAll();

        // FirstOrDefault returns null when no loaded menu has the stored GlobalId. That case is
        // handled where the DTO is filled.
        DigitalMenu scanAndPayDigitalMenu =
            digitalMenus.FirstOrDefault(d => d.GlobalId.Equals(source.Parameters.ScanAndPayDigitalMenuGlobalId));

        DigitalMenu createStandardInvoiceDigitalMenu =
            digitalMenus.FirstOrDefault(d =>
                d.GlobalId.Equals(source.Parameters.CreateStandardInvoiceDigitalMenuGlobaId));

        return new EscPosTemplateForEditionDTO
        {
            Id = source.Id,
            Configuration = configurationMapper.Map(source.Configuration),
            ExistingConfigurations = repository.FindAll().Select(b => configurationMapper.Map(b)).ToArray(),
            Footer = GetTemplateElements(source.Footer),
            Header = GetTemplateElements(source.Header),
            Name = source.Name,
            AvailableLanguages = availableLanguages,
            Language = converter.GetName(source.LanguageCode),
            ShowTicketNotPaid = source.Parameters.ShowTicketNotPaid,
            ShowFreeLines = source.Parameters.ShowFreeLines,
            ShowFreeLinesText = source.Parameters.ShowFreeLinesText,
            InstalledPrinters = printerManager.GetInstalledPrinters(),
            ShowTime = source.Parameters.ShowTime,
            ShowVatDetail = source.Parameters.ShowVatDetail,
            ShowTableCompanions = source.Parameters.ShowTableCompanions,
            ShowTicketLineNotes = source.Parameters.ShowTicketLineNotes,
            ShowPreparationOrderId = source.Parameters.ShowPreparationOrderId,
            ShowMajorGroups = source.Parameters.ShowMajorGroups,
            ConsolidateLines = source.Parameters.ConsolidateLines,
            ShowTicketId = source.Parameters.ShowTicketId,
            ShowDocumentLocation = source.Parameters.ShowDocumentLocation,
            ShowBarcode = source.Parameters.ShowBarcode,
            ShowMenuLines = source.Parameters.ShowMenuLines,
            ShowReference = source.Parameters.ShowReference,
            ShowSuggestedTip = source.Parameters.ShowSuggestedTip,
            ShowVatCode = source.Parameters.ShowVatCode,
            ExistingLinesOrderTypes = Enum.GetValues(typeof(LinesOrderType)).Cast<LinesOrderType>().ToArray(),
            LinesOrder = source.Parameters.LinesOrder,
            ShowDeliveryNoteDetailsInInvoice = source.Parameters.ShowDeliveryNoteDetailsInInvoice,
            ShowAllPrepayments = source.Parameters.ShowAllPrepayments,
            ShowUserName = source.Parameters.ShowUserName,
            ShowScanAndPayQR = source.Parameters.ShowScanAndPayQR,
            ExistingDigitalMenus = digitalMenus.Select(d => digitalMenuMapper.Map(d)).ToArray(),
            ScanAndPayDigitalMenu = scanAndPayDigitalMenu != null
                ? digitalMenuMapper.Map(scanAndPayDigitalMenu)
                : new DigitalMenuInListDTO(),
            ShowConsumedCouponInLine = source.Parameters.ShowConsumedCouponInLine,
            ShowRegisteredTip = source.Parameters.ShowRegisteredTip,
            ShowCreateStandardInvoiceQR = source.Parameters.ShowCreateStandardInvoiceQR,
            CreateStandardInvoiceDigitalMenu = createStandardInvoiceDigitalMenu != null
                ? digitalMenuMapper.Map(createStandardInvoiceDigitalMenu)
                : new DigitalMenuInListDTO(),
            HidePrices = source.Parameters.HidePrices,
            ShowGlobalIdQR = source.Parameters.ShowGlobalIdQR,
        };
    }

    /// <summary>
    /// Maps each element in order by runtime type: TextElement goes to textElementMapper and
    /// ImageElement to imageElementMapper. Any other type throws ArgumentException, so one unknown
    /// element makes the whole Map call fail.
    /// </summary>
    private TemplateElementDTO[] GetTemplateElements(IEnumerable<ITemplateElement> elements)
    {
        List<TemplateElementDTO> templateElements = new List<TemplateElementDTO>();

        foreach (ITemplateElement e in elements)
        {
            // Both casts use as, which gives null on a mismatch, so the null checks below choose
            // the branch. An element of neither type leaves both null and reaches the throw.
            TextElement textElement = e as TextElement;

            ImageElement imageElement = e as ImageElement;

            if (textElement != null)
            {
                templateElements.Add(textElementMapper.Map(textElement));
            }
            else if (imageElement != null)
            {
                templateElements.Add(imageElementMapper.Map(imageElement));
            }
            else
            {
                throw new ArgumentException($"No se esperaban elementos del tipo {e.GetType()}");
            }
        }

        // An empty header or footer gives an empty array, not null.
        return templateElements.ToArray();
    }
}
