/*
 * Renders the incoming delivery note carried in the request as a PDF, adding the supplier's
 * contact person for the note's warehouse. The note arrives complete in the request, and only the
 * supplier is loaded from storage. The report builder looks up its texts through the injected
 * localizer.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Reports;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class GetIncomingDeliveryNoteAsPdfHandler : AutoCommitMessageHandler<GetIncomingDeliveryNoteAsPdfRequest>
    {
        private readonly IReportLocalizer localizer;
        private readonly ISupplierRepository supplierRepository;
        private readonly IMapper<ContactPerson, ContactPersonDTO> contactMapper;

        public GetIncomingDeliveryNoteAsPdfHandler(IReportLocalizer localizer, ISupplierRepository supplierRepository, IMapper<ContactPerson, ContactPersonDTO> contactMapper)
        {
            this.localizer = localizer;
            this.supplierRepository = supplierRepository;
            this.contactMapper = contactMapper;
        }

        protected override AbstractMessage Process(GetIncomingDeliveryNoteAsPdfRequest request)
        {
            var note = request.IncomingDeliveryNote;
            // The contact person is mapped only when the supplier has one for this warehouse.
            // Otherwise an empty ContactPersonDTO is used, so the report still builds. FindById
            // must return a supplier for the note's supplier id.
            var contact = supplierRepository.FindById(note.Supplier.Id).GetContactPersonBy(note.Warehouse.Id)
                .Convert(x => contactMapper.Map(x)).GetValueOr(new ContactPersonDTO());
            return new GetIncomingDeliveryNoteAsPdfResponse
            {
                Pdf = new WarehouseDocumentReportBuilder(localizer.Localize).ExportTo(ReportFileType.PDF, WarehouseDocumentReport.FromIncomingDeliveryNote(note, contact))
            };
        }
    }
}
