/*
 * Returns a stored POS close-out balance report as an ESC/POS preview without rendering any
 * template. The close-out is loaded by id, and its saved BalanceReportPreview is wrapped in a
 * PrintPreviewDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetPosCloseOutPrintPreviewHandler : AutoCommitMessageHandler<GetPosCloseOutPrintPreviewRequest>
    {
        private readonly IPosCloseOutRepository closeOutRepository;
        
        public GetPosCloseOutPrintPreviewHandler(IPosCloseOutRepository closeOutRepository)
        {
            this.closeOutRepository = closeOutRepository;
        }
       
        protected override AbstractMessage Process(GetPosCloseOutPrintPreviewRequest request)
        {

            var closeOut = closeOutRepository.FindById(request.PosCloseOutId);
            // The preview reuses the report text saved on the close-out, so it shows the report as
            // stored and does not regenerate it. The column count is fixed at 42 for every
            // close-out.
            var preview = new PrintPreviewDTO
            {
                EscPosNumberOfColumns = 42,
                TemplateType = PrintTemplateType.EscPos,
                EscPosPreview = closeOut.BalanceReportPreview
            };

            return new GetPosCloseOutPrintPreviewResponse { Preview = preview };
        }
    }
}
