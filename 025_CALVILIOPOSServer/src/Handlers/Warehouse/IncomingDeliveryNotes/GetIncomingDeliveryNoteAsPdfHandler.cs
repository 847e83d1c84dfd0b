using CALVILIO.POS.Bus.Common.Messages;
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
    }
}
