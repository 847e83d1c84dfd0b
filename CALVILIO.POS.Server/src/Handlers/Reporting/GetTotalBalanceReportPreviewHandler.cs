/*
 * Produces a print preview of a total balance report for the POS terminal and user that sent the
 * request. Process loads the sender's POS and user from their repositories and asks the balance
 * generator for a total report over the POS's Master. The printing service renders that report as
 * ESC/POS text, and BuildPrintPreview wraps the text in the PrintPreviewDTO that becomes the
 * response payload.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTotalBalanceReportPreviewHandler : AutoCommitMessageHandler<GetTotalBalanceReportPreviewRequest>
    {
        private readonly IBalanceReportGenerator balanceGenerator;
        private readonly IAccountingReportPrintingService reportPrintingService;
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;

        public GetTotalBalanceReportPreviewHandler(
            IBalanceReportGenerator balanceGenerator,
            IAccountingReportPrintingService reportPrintingService,
            IUserRepository userRepository,
            IPosRepository posRepository)
        {
            this.balanceGenerator = balanceGenerator;
            this.reportPrintingService = reportPrintingService;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetTotalBalanceReportPreviewRequest request)
        {
            // Both lookups use ids from the request's Sender, and their results are used without
            // null checks, so the request must come from a known POS and a known user.
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            var user = userRepository.FindById(request.Sender.UserId.Value);
            var report = balanceGenerator.GenerateTotal(pos.Master, user);
            var previewString = reportPrintingService.GetTotalBalancePrintPreview(report);

            return new GetTotalBalanceReportPreviewResponse
            {
                Preview = BuildPrintPreview(previewString)
            };
        }

        /// <summary>
        /// Being public and static, it can wrap any preview string without a handler instance. The
        /// column count is fixed at 42, the template type is always EscPos, and the image list is
        /// an empty array rather than null.
        /// </summary>
        public static PrintPreviewDTO BuildPrintPreview(string printPreviewString)
        {
            return new PrintPreviewDTO
            {
                EscPosNumberOfColumns = 42,
                EscPosPreview = printPreviewString,
                // simplified reports only return escpos
                RdlBase64Images = new string[0],
                TemplateType = PrintTemplateType.EscPos,
            };
        }
    }
}
