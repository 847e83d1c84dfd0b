/*
 * Exports the closed system close-outs of one business day, each with document summaries per
 * series, totals and payments taken from a balance report generated for that close-out.
 * GetItemsToExport resolves the POS group ids of the requested workplaces, queries the close-outs
 * of the day for those groups and drops those still open. Each remaining close-out is mapped
 * through the public static ToModel together with its report.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class SystemCloseOutExporter<TDocument>(IModelWriter<TDocument> writer, ISystemCloseOutRepository repository, 
        IBalanceReportGenerator balanceReportGenerator, IPosGroupRepository posGroupRepository,
        IPosCloseOutRepository posCloseOutRepository) : Exporter<TDocument, SystemCloseOutModel>(writer)
    {
        private readonly ISystemCloseOutRepository repository = repository;
        private readonly IBalanceReportGenerator balanceReportGenerator = balanceReportGenerator;
        private readonly IPosGroupRepository posGroupRepository = posGroupRepository;
        private readonly IPosCloseOutRepository posCloseOutRepository = posCloseOutRepository;

        protected override string ElementName => "SystemCloseOuts";

        protected override IEnumerable<SystemCloseOutModel> GetItemsToExport(ExportDataParamsDTO @params)
        {
            // A null WorkplaceIds selects every POS group. Otherwise only groups whose workplace
            // id is listed are kept, so an empty list yields no groups.
            var groupIds = posGroupRepository.FindAll().Where(x => @params.WorkplaceIds == null || x.Workplace.Id.IsIn(@params.WorkplaceIds.ToArray())).Select(x => x.Id).ToArray();
            // BusinessDay is passed as both bounds, so only that single day is queried. Each
            // report is generated for the user who closed the close-out.
            var systemCloseOutsToExport = repository.GetBetween(@params.BusinessDay, @params.BusinessDay, groupIds)
                .Where(x => !x.IsOpened) // They are exported when they are closed
                .Select(closeOut => ToModel(closeOut, balanceReportGenerator.GenerateSystem(closeOut, closeOut.CloserUser)));

            return systemCloseOutsToExport;
        }

        /// <summary>
        /// CloseDate.Value and CloserUser are read unconditionally, so the close-out must already
        /// be closed. GetItemsToExport ensures this by filtering out opened ones first.
        /// </summary>
        public static SystemCloseOutModel ToModel(SystemCloseOut closeOut, SystemCloseOutReport report) => new()
        {
            Number = closeOut.Number,
            BusinessDay = closeOut.BusinessDay,
            OpenDate = closeOut.OpenDate,
            OpenerUserId = closeOut.OpenerUser.Id,
            CloseDate = closeOut.CloseDate.Value,
            CloserUserId = closeOut.CloserUser.Id,
            WorkplaceId = closeOut.Workplace.Id,
            Documents = GetDocuments(report),
            Amounts = GetAmounts(report),
            InvoicePayments = GetPaymentsFor(report.InvoicePayments),
            SalesOrderPayments = GetPaymentsFor(report.SalesOrderPayments),
            DeliveryNotePayments = GetPaymentsFor(report.DeliveryNotePayments),
            TicketPayment = GetPaymentsFor(report.TicketPayments)
        };

        /// <summary>
        /// One entry per document summary: Counter becomes Count and NetAmount becomes Amount.
        /// </summary>
        private static DocumentInSystemCloseOutModel[] GetDocuments(SystemCloseOutReport report) => 
            report.DocumentSummaries.Select(summary => new DocumentInSystemCloseOutModel
            {
                Serie = summary.Serie,
                FirstNumber = summary.FirstNumber,
                LastNumber = summary.LastNumber,
                Count = summary.Counter,
                Amount = summary.NetAmount
            }).ToArray();

        /// <summary>
        /// The report's total tax amount is exported as VatAmount.
        /// </summary>
        private static AmountInSystemCloseOutModel GetAmounts(SystemCloseOutReport report) => new()
        {
            NetAmount = report.TotalNetAmount,
            GrossAmount = report.TotalGrossAmount,
            SurchargeAmount = report.TotalSurchargeAmount,
            VatAmount = report.TotalTaxAmount
        };

        /// <summary>
        /// Shared by the four payment groups of the report. Each entry's description becomes the
        /// method name, and ticket payments land in TicketPayment.
        /// </summary>
        private static PaymentInSystemCloseOutModel[] GetPaymentsFor(IEnumerable<PaymentAccountEntry> payments) =>
            payments.Select(payment => new PaymentInSystemCloseOutModel
            {
                MethodName = payment.Description,
                Amount = payment.Amount
            }).ToArray();
    }
}
