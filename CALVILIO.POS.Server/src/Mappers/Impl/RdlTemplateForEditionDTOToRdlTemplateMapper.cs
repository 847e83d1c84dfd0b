/*
 * Applies an edited print template DTO onto a template entity, either a new one or the stored one
 * with the same id. The body is resolved by file name through its repository, and header and
 * footer sections are rebuilt from the submitted XML. The language name is turned back into a
 * code, and the print options are copied onto the template's Parameters. The
 * template-to-edition-DTO mapper performs the opposite direction.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using System;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class RdlTemplateForEditionDTOToRdlTemplateMapper : IMapper<RdlTemplateForEditionDTO, RdlTemplate>
    {
        private readonly IPrintTemplateRepository templateRepository;
        private readonly IRdlBodyRepository bodyRepository;
        private readonly ILanguageNameConverter converter;

        public RdlTemplateForEditionDTOToRdlTemplateMapper(
            IRdlBodyRepository bodyRepository,
            IPrintTemplateRepository templateRepository,
            ILanguageNameConverter converter)
        {
            this.bodyRepository = bodyRepository;
            this.converter = converter;
            this.templateRepository = templateRepository;
        }

        public RdlTemplate Map(RdlTemplateForEditionDTO dto)
        {
            // Id 0 marks a new template; any other id loads the persisted template, so the
            // assignments below land on that loaded entity.
            var template = dto.Id == 0 ?
                new RdlTemplate() :
                templateRepository.FindById<RdlTemplate>(dto.Id);

            // A file name with no stored body yields an empty RdlBody instead of null.
            template.Body = bodyRepository.FindByFileName(dto.Body.FileName) ?? new RdlBody();
            template.Footer = new RdlSection { Content = dto.RdlFooterXmlContent };
            template.Header = new RdlSection { Content = dto.RdlHeaderXmlContent };
            // Surrounding whitespace is stripped from the name; a null Name throws here.
            template.Name = dto.Name.Trim();
            // The DTO carries a display name, and GetCode converts it back, mirroring the GetName
            // call in the reverse mapper.
            template.LanguageCode = converter.GetCode(dto.Language);
            template.Parameters.ShowFreeLines = dto.ShowFreeLines;
            template.Parameters.ShowFreeLinesText = dto.ShowFreeLinesText;
            template.Parameters.ShowTime = dto.ShowTime;
            template.Parameters.ShowTableCompanions = dto.ShowTableCompanions;
            template.Parameters.ShowTicketLineNotes = dto.ShowTicketLineNotes;
            template.Parameters.ConsolidateLines = dto.ConsolidateLines;
            template.Parameters.ShowTicketId = dto.ShowTicketId;
            template.Parameters.ShowDocumentLocation = dto.ShowDocumentLocation;
            template.Parameters.ShowMenuLines = dto.ShowMenuLines;
            template.Parameters.ShowReference = dto.ShowReference;
            template.Parameters.LinesOrder = dto.LinesOrder;
            template.Parameters.ShowVatCode = dto.ShowVatCode;
            template.Parameters.ShowDeliveryNoteDetailsInInvoice = dto.ShowDeliveryNoteDetailsInInvoice;
            template.Parameters.ShowUserName = dto.ShowUserName;
            template.Parameters.ShowAllPrepayments = dto.ShowAllPrepayments;
            template.Parameters.ShowConsumedCouponInLine = dto.ShowConsumedCouponInLine;
            template.Parameters.ShowRegisteredTip = dto.ShowRegisteredTip;
            template.Parameters.ShowCreateStandardInvoiceQR = dto.ShowCreateStandardInvoiceQR;
            // Only the GlobalId of the chosen menu is kept. When the reverse mapper found no
            // matching menu it sent an empty DigitalMenuInListDTO, so that DTO's default GlobalId
            // is what gets stored back.
            template.Parameters.CreateStandardInvoiceDigitalMenuGlobaId = dto.CreateStandardInvoiceDigitalMenu.GlobalId;
            template.Parameters.HidePrices = dto.HidePrices;
            return template;
        }
    }
}
