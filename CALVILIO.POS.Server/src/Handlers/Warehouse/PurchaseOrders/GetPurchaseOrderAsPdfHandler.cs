/*
 * Builds a PDF of a purchase order for printing or sending. The order data comes in the request
 * itself, while the supplier and warehouse are reloaded by the ids that order carries. The
 * supplier's contact person for the order's warehouse and the warehouse's notes are collected.
 * These go with the order and the HidePrices flag into the warehouse document report. The builder
 * then exports that report to PDF and uses the localizer's Localize method to translate its texts.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class GetPurchaseOrderAsPdfHandler : AutoCommitMessageHandler<GetPurchaseOrderAsPdfRequest>
    {
        private readonly IReportLocalizer localizer;
        private readonly ISupplierRepository supplierRepository;
        private readonly IMapper<ContactPerson, ContactPersonDTO> contactPersonMapper;
        private readonly IWarehouseRepository warehouseRepository;

        public GetPurchaseOrderAsPdfHandler(IReportLocalizer localizer, IMapper<ContactPerson, ContactPersonDTO> contactPersonMapper, ISupplierRepository supplierRepository, IWarehouseRepository warehouseRepository)
        {
            this.localizer = localizer;
            this.contactPersonMapper = contactPersonMapper;
            this.supplierRepository = supplierRepository;
            this.warehouseRepository = warehouseRepository;
        }

        protected override AbstractMessage Process(GetPurchaseOrderAsPdfRequest request)
        {
            // The order is taken as sent by the client and is not reloaded. Only its Supplier.Id
            // and Warehouse.Id are used for the lookups below.
            var order = request.PurchaseOrder;
            var supplier = supplierRepository.FindById(order.Supplier.Id);
            // When the supplier has no contact person for this warehouse, Convert skips the mapper
            // and GetValueOr supplies an empty ContactPersonDTO. The report therefore always
            // receives a contact object.
            var contact = supplier.GetContactPersonBy(order.Warehouse.Id).Convert(x => contactPersonMapper.Map(x)).GetValueOr(new ContactPersonDTO());
            // The warehouse's note for this supplier, or its general note when it has none for it.
            var notes = warehouseRepository.FindById(order.Warehouse.Id).GetNotes(supplier.ToSupplierDetails());
            // The same report type and builder serve other warehouse documents; FromPurchaseOrder
            // fills it from this order, and HidePrices passes the client's choice through to the
            // report.
            return new GetPurchaseOrderAsPdfResponse
            {
                Pdf = new WarehouseDocumentReportBuilder(localizer.Localize).ExportTo(ReportFileType.PDF, WarehouseDocumentReport.FromPurchaseOrder(order, contact, notes, request.HidePrices))
            };
        }
    }
}
