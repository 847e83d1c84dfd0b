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
    }
}
