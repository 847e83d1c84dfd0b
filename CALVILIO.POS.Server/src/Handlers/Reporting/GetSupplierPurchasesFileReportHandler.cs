/*
 * Turns a supplier purchases request into a file. Process queries the report service with the
 * dates, the warehouse and supplier ids and the delivery-note flag. A report builder then renders
 * that data in the requested file type.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using System.Linq.Expressions;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Builds the downloadable supplier purchases file. The report service and localizer are its
    /// only collaborators and are fixed once construction finishes.
    /// </summary>
    public class GetSupplierPurchasesFileReportHandler : AutoCommitMessageHandler<GetSupplierPurchasesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetSupplierPurchasesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetSupplierPurchasesFileReportRequest request)
        {
            // Each list is reduced to an id array, so suppliers with ids 3 and 7 become {3, 7}; a
            // null list makes Select throw ArgumentNullException.
            var report = service.GetSupplierPurchasesReport(request.From, request.To, request.Warehouses.Select(x => x.Id).ToArray(), request.UseIncomingDeliveryNotes, request.Suppliers.Select(x => x.Id).ToArray());

            // Besides the ids used by the query, the builder also receives the full supplier DTOs
            // and the same delivery-note flag the query used.
            return new GetSupplierPurchasesFileReportResponse { Report = new SupplierPurchasesReportBuilder(localizer.Localize, request.Suppliers, request.UseIncomingDeliveryNotes).ExportTo(request.FileType, report) };
        }
    }
}
