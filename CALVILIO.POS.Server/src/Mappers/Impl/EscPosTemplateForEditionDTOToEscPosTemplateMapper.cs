/*
 * Applies an edited ESC/POS print template DTO onto a domain template. A zero Id creates a new
 * template; any other Id loads the stored one, which is then overwritten. The configuration is
 * looked up by id, header and footer lists are rebuilt through GetElement, the language name is
 * turned back into a code, and every print option is copied into Parameters. The template is
 * returned without being saved here.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class EscPosTemplateForEditionDTOToEscPosTemplateMapper : IMapper<EscPosTemplateForEditionDTO, EscPosTemplate>
{
    private readonly IPrintTemplateRepository templateRepository;

    private readonly ILanguageNameConverter codeLanguageConverter;

    private readonly IEscPosTemplateConfigurationRepository configurationRepository;

    public EscPosTemplateForEditionDTOToEscPosTemplateMapper(
        IPrintTemplateRepository templateRepository,
        IEscPosTemplateConfigurationRepository configurationRepository,
        ILanguageNameConverter codeLanguageConverter)
    {
        this.templateRepository = templateRepository;

        this.codeLanguageConverter = codeLanguageConverter;

        this.configurationRepository = configurationRepository;
    }

    public EscPosTemplate Map(EscPosTemplateForEditionDTO dto)
    {
        // Id 0 marks a template not yet stored. Any other Id loads it from the repository, so the
        // same template object is updated in place.
        EscPosTemplate template = dto.Id == 0
            ? new EscPosTemplate()
            : templateRepository.FindById<EscPosTemplate>(dto.Id);

        // When the lookup returns null, a fresh TemplateConfiguration is attached, so
        // Configuration is never left null.
        template.Configuration = configurationRepository.FindById(dto.Configuration.Id) ?? new TemplateConfiguration();

        // Clearing first keeps the elements in the order sent and drops any the user removed.
        // Without it, old header elements would stay in front of the new ones.
        template.Header.Clear();

        foreach (TemplateElementDTO e in dto.Header)
        {
            template.Header.Add(GetElement(e));
        }

        template.Footer.Clear();

        foreach (TemplateElementDTO e in dto.Footer)
        {
            template.Footer.Add(GetElement(e));
        }

        // The name is trimmed, so "  Ticket " is stored as "Ticket". A null Name throws here.
        template.Name = dto.Name.Trim();

        // The DTO holds a display language name. The converter turns it back into the code the
        // template stores; the reverse mapper does the opposite with GetName.
        template.LanguageCode = codeLanguageConverter.GetCode(dto.Language);

        // The flags below are copied one to one. A new option needs a line here and one in the
        // mapper that builds the DTO, or edits to it are not saved.
        template.Parameters.ShowTicketNotPaid = dto.ShowTicketNotPaid;

        template.Parameters.ShowFreeLines = dto.ShowFreeLines;

        template.Parameters.ShowFreeLinesText = dto.ShowFreeLinesText;

        template.Parameters.ShowTime = dto.ShowTime;

        template.Parameters.ShowVatDetail = dto.ShowVatDetail;

        template.Parameters.ShowTableCompanions = dto.ShowTableCompanions;

        template.Parameters.ShowTicketLineNotes = dto.ShowTicketLineNotes;

        template.Parameters.ShowPreparationOrderId = dto.ShowPreparationOrderId;

        template.Parameters.ShowMajorGroups = dto.ShowMajorGroups;

        template.Parameters.ConsolidateLines = dto.ConsolidateLines;

        template.Parameters.ShowTicketId = dto.ShowTicketId;

        template.Parameters.ShowDocumentLocation = dto.ShowDocumentLocation;

        template.Parameters.ShowMenuLines = dto.ShowMenuLines;

        template.Parameters.ShowBarcode = dto.ShowBarcode;

        template.Parameters.ShowReference = dto.ShowReference;

        template.Parameters.ShowSuggestedTip = dto.ShowSuggestedTip;

        template.Parameters.LinesOrder = dto.LinesOrder;

        template.Parameters.ShowVatCode = dto.ShowVatCode;

        template.Parameters.ShowDeliveryNoteDetailsInInvoice = dto.ShowDeliveryNoteDetailsInInvoice;

        template.Parameters.ShowAllPrepayments = dto.ShowAllPrepayments;

        template.Parameters.ShowUserName = dto.ShowUserName;

        template.Parameters.ShowScanAndPayQR = dto.ShowScanAndPayQR;

        // Only the GlobalId of the chosen digital menu is kept. The reverse mapper sends an empty
        // DigitalMenuInListDTO when no menu matches, so this reads that DTO's GlobalId.
        template.Parameters.ScanAndPayDigitalMenuGlobalId = dto.ScanAndPayDigitalMenu.GlobalId;

        template.Parameters.ShowConsumedCouponInLine = dto.ShowConsumedCouponInLine;

        template.Parameters.ShowRegisteredTip = dto.ShowRegisteredTip;

        template.Parameters.ShowCreateStandardInvoiceQR = dto.ShowCreateStandardInvoiceQR;

        template.Parameters.CreateStandardInvoiceDigitalMenuGlobaId = dto.CreateStandardInvoiceDigitalMenu.GlobalId;
        template.Parameters.HidePrices = dto.HidePrices;
        template.Parameters.ShowGlobalIdQR = dto.ShowGlobalIdQR;

        return template;
    }

    /// <summary>
    /// Rebuilds a domain element from its DTO by Type. Image keeps only ImageData; Text keeps the
    /// text plus bold, double height, double width and underline. Any other type throws
    /// ArgumentException, which aborts Map after the header or footer has already been cleared.
    /// </summary>
    private static ITemplateElement GetElement(TemplateElementDTO element)
    {
        return element.Type switch
        {
            TemplateElementType.Image => new ImageElement { ImageData = element.ImageData },

            TemplateElementType.Text => new TextElement
            {
                Format = new TextFormat
                {
                    Bold = element.Bold,
                    DoubleHeight = element.DoubleHeight,
                    DoubleWidth = element.DoubleWidth,
                    Underlined = element.Underlined
                },
                Text = element.Text
            },

            _ => throw new ArgumentException($"No se esperaba un elemento del tipo {element.Type}")
        };
    }
}
