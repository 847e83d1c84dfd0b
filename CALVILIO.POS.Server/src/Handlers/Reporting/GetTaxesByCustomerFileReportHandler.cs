/*
 * Returns the taxes-by-customer report for a date range and POS groups after narrowing its rows.
 * An optional customer text filter keeps only matching rows. Unless the request asks for basic
 * invoices, rows whose document type is basic are dropped as well.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTaxesByCustomerFileReportHandler : AutoCommitMessageHandler<GetTaxesByCustomerReportRequest>
    {
        private readonly IReportService service;

        public GetTaxesByCustomerFileReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetTaxesByCustomerReportRequest request)
        {
            var report = service.GetTaxesByCustomerReport(request.From, request.To, request.PosGroupsIds);

            return new GetTaxesByCustomerReportResponse
            {
                Report = ApplyFiltersToReport(report, request)
            };
        }

        /// <summary>
        /// Builds up the filters lazily and runs them once at ToArray. The result replaces Taxes on
        /// the same report object, which is then returned.
        /// </summary>
        private TaxesByCustomerReportDTO ApplyFiltersToReport(TaxesByCustomerReportDTO report, GetTaxesByCustomerReportRequest request)
        {
            IEnumerable<TaxByCustomerDTO> taxesFiltered = report.Taxes;

            // CustomerFilterText must not be null, because Trim is called on it. Trimming and
            // lowercasing make " ABC " become "abc", so only whitespace or an empty text turns the
            // filter off.
            var filter = request.CustomerFilterText.Trim().ToLowerInvariant();
            if (!string.IsNullOrEmpty(filter))
            {
                // A row is kept when the filter text appears in either its CIF or its fiscal name,
                // ignoring case. For example, "abc" matches a CIF of "B12ABC". Both fields must be
                // non-null for this comparison.
                taxesFiltered = taxesFiltered
                    .Where(x => x.CustomerCif.ToLowerInvariant().Contains(filter) || x.CustomerFiscalName.ToLowerInvariant().Contains(filter));
            }

            // Basic invoices are removed unless the request asks for them. This applies after the
            // text filter, so a row must pass both filters to remain.
            if (!request.IncludeBasicInvoices)
            {
                taxesFiltered = taxesFiltered
                    .Where(x => !x.DocumentType.IsBasic());
            }

            report.Taxes = taxesFiltered.ToArray();

            return report;
        }
    }
}
