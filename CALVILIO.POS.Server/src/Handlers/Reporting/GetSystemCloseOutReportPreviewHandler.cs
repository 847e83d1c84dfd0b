/*
 * Produces a printable preview of the current system close-out for the caller's workplace. It
 * loads the sending user and POS, then takes the current close-out for the POS's workplace. The
 * balance generator builds a system report for that close-out and user. Finally, the printing
 * service turns that report into the preview returned in the response. Each step feeds the next,
 * so the calls must run in this order.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSystemCloseOutReportPreviewHandler : AutoCommitMessageHandler<GetSystemCloseOutReportPreviewRequest>
    {
        private readonly IBalanceReportGenerator balanceGenerator;
        private readonly IAccountingReportPrintingService reportPrintingService;
        private readonly IUserRepository userRepository;
        private readonly ISystemCloseOutRepository closeOutRepository;
        private readonly IPosRepository posRepository;

        public GetSystemCloseOutReportPreviewHandler(IBalanceReportGenerator balanceGenerator, IAccountingReportPrintingService reportPrintingService, IUserRepository userRepository, ISystemCloseOutRepository closeOutRepository, IPosRepository posRepository) : base()
        {
            this.balanceGenerator = balanceGenerator;
            this.closeOutRepository = closeOutRepository;
            this.posRepository = posRepository;
            this.reportPrintingService = reportPrintingService;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(GetSystemCloseOutReportPreviewRequest request)
        {
            // Both UserId and PosId must be set on the sender, because .Value throws
            // InvalidOperationException otherwise. The user and POS must also exist, since the
            // POS's Workplace is read without a check.
            var user = userRepository.FindById(request.Sender.UserId.Value);
            var pos = posRepository.FindById(request.Sender.PosId.Value);

            // The close-out is picked by the POS's workplace, not by the POS itself, so POS
            // terminals in the same workplace get the same current close-out.
            var closeOut = closeOutRepository.GetCurrentBy(pos.Workplace);

            var report = balanceGenerator.GenerateSystem(closeOut, user);
            var preview = reportPrintingService.GetSystemCloseOutPreview(report);
            return new GetSystemCloseOutReportPreviewResponse()
            {
                Preview = preview
            };
        }
    }
}
