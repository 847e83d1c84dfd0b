/*
 * Builds a print preview of the partial balance report for the sending POS and user. The generator
 * produces the report from the POS's Master and the user. The printing service's preview is then
 * shaped by the total balance handler's shared BuildPrintPreview helper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetPartialBalanceReportPreviewHandler(IBalanceReportGenerator generator, IAccountingReportPrintingService printingService, IPosRepository posRepository, IUserRepository userRepository) : AutoCommitMessageHandler<GetPartialBalanceReportPreviewRequest>
{
    protected override AbstractMessage Process(GetPartialBalanceReportPreviewRequest request)
    {
        // Both sender ids must be present, because their Value is read with no check.
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        var user = userRepository.FindById(request.Sender.UserId.Value);
        var report = generator.GeneratePartial(pos.Master, user);

        return new GetPartialBalanceReportPreviewResponse()
        {
            Preview = GetTotalBalanceReportPreviewHandler.BuildPrintPreview(printingService.GetPartialBalancePrintPreview(report))
        };
    }
}
