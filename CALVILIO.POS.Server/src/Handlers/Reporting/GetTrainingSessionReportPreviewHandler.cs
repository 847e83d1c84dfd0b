/*
 * Builds a text preview of the training-session report for the POS that sent the request. The POS
 * is looked up by the sender's id, and its Master goes to the training-session service, which
 * builds the report. The printing service then renders that report as a string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTrainingSessionReportPreviewHandler : AutoCommitMessageHandler<GetTrainingSessionReportPreviewRequest>
    {
        private readonly ITrainingSessionService service;
        private readonly IAccountingReportPrintingService reportPrintingService;
        private readonly IPosRepository posRepository;

        public GetTrainingSessionReportPreviewHandler(ITrainingSessionService service, IAccountingReportPrintingService reportPrintingService, IPosRepository posRepository)
        {
            this.service = service;
            this.reportPrintingService = reportPrintingService;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetTrainingSessionReportPreviewRequest request)
        {
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            var report = service.BuildReport(pos.Master);
            var previewString = reportPrintingService.GetTrainingSessionPreview(report);
            // Unlike the total balance preview, the string goes into the response as is, with no
            // PrintPreviewDTO wrapper or column count.
            return new GetTrainingSessionReportPreviewResponse
            {
                Preview = previewString,
            };
        }
    }
}
