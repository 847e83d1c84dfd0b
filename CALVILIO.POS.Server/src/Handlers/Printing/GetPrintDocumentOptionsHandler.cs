/*
 * Gathers the choices a terminal shows before printing a document. These are the installed
 * printers, all print templates as list DTOs, and the printer and template currently configured on
 * the sender's POS for the requested document type. GetPrintTemplateFromDocumentType picks the
 * right options object from the POS. Process then matches that object's template id against the
 * mapped template list.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Infrastructure.Printing;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetPrintDocumentOptionsHandler : AutoCommitMessageHandler<GetPrintDocumentOptionsRequest>
    {
        private readonly IPrintTemplateRepository templateRepository;
        private readonly IPrinterManager manager;
        private readonly IMapper<PrintTemplate, PrintTemplateInListDTO> mapper;
        private readonly IPosRepository posRepository;

        public GetPrintDocumentOptionsHandler(IPrinterManager manager, IPrintTemplateRepository templateRepository, IMapper<PrintTemplate, PrintTemplateInListDTO> mapper, IPosRepository posRepository)
        {
            this.manager = manager;
            this.templateRepository = templateRepository;
            this.mapper = mapper;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetPrintDocumentOptionsRequest request)
        {
            // The request is expected to carry the sender's POS id. Its options supply the
            // preselected printer and template.
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            var installedPrinters = manager.GetInstalledPrinters();
            // Every template is listed, whatever its kind. This differs from the email options,
            // which list only RDL templates.
            var templates = templateRepository.FindAll()
                .Select(mapper.Map)
                .ToArray();
            // Throws ArgumentOutOfRangeException for any document type other than the three
            // handled below, so the response is never built for them.
            var options = GetPrintTemplateFromDocumentType(pos, request.DocumentType);
            // The preselected template is found among the listed DTOs by id. SingleOrDefault gives
            // null when no listed template has that id, and throws if more than one does. The
            // printer name is copied from the POS options as stored.
            return new GetPrintInvoiceOptionsResponse
            {
                Options = new PrintDocumentOptionsDTO
                {
                    InstalledPrinters = installedPrinters,
                    ExistingTemplates = templates,
                    Printer = options.PrinterName,
                    Template = templates.SingleOrDefault(x => x.Id == options.PrintTemplate.Id)
                },
            };
        }

        /// <summary>
        /// Maps DeliveryNote, StandardInvoice and BasicInvoice to the POS's options object for that
        /// document type. Every other value, including ones added to the enum later, throws.
        /// </summary>
        private DocumentOptions GetPrintTemplateFromDocumentType (PosBase pos, DocumentType documentType)
        {
            switch (documentType)
            {
                case DocumentType.DeliveryNote:
                    return pos.DeliveryNoteOptions;
                case DocumentType.StandardInvoice:
                    return pos.StandardInvoiceOptions;
                case DocumentType.BasicInvoice:
                    return pos.BasicInvoiceOptions;
                default: throw new ArgumentOutOfRangeException();
            }
        }
    }
}
