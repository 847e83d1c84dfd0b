/*
 * Makes a stored POS close-out balance report downloadable as an ESC/POS file. The saved preview
 * is converted to printer bytes, and those bytes are stored under a new GUID. Only that id is sent
 * back, inside a web print result DTO that the client uses to fetch the data.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetPosCloseOutWebPrintResultHandler : AutoCommitMessageHandler<GetPosCloseOutWebPrintResultRequest>
    {
        private readonly IPosCloseOutRepository closeOutRepository;
        private readonly IEscPosPrinter printer;
        private readonly IWebPrintResultStore store;

        public GetPosCloseOutWebPrintResultHandler(IPosCloseOutRepository closeOutRepository, IEscPosPrinter printer, IWebPrintResultStore store)
        {
            this.closeOutRepository = closeOutRepository;
            this.printer = printer;
            this.store = store;
        }

        protected override AbstractMessage Process(GetPosCloseOutWebPrintResultRequest request)
        {
            var closeOut = closeOutRepository.FindById(request.PosCloseOutId);
            // The bytes are produced from the saved BalanceReportPreview, not from a fresh report.
            // The first argument is the literal "ignored".
            var bytes = printer.GetBytes("ignored", closeOut.BalanceReportPreview);
            // A new GUID is generated on every call. Repeated requests for the same close-out
            // store separate byte entries under different ids.
            var id = Guid.NewGuid();
            store.Store(id, bytes);

            // Data holds the GUID string, not the bytes. The filename is built from the requested
            // close-out id, so id 17 gives "PosCloseOut_17.escpos".
            return new GetPosCloseOutWebPrintResultResponse()
            {
                Result = new WebPrintResultDTO
                {
                    DocumentType = WebPrintResultType.EscPos,
                    Data = id.ToString(),
                    Filename = String.Format("PosCloseOut_{0}.escpos", request.PosCloseOutId),
                }
            };
        }
    }
}
