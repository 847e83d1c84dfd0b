/*
 * Turns a stored system close-out into ESC/POS bytes for web printing. The close-out's preview is
 * rendered to bytes and stored in the web print result store under a fresh GUID. Only that GUID
 * goes back in the response, together with a filename built from the close-out number.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetSystemCloseOutWebPrintResultHandler : AutoCommitMessageHandler<GetSystemCloseOutWebPrintResultRequest>
    {
        private readonly ISystemCloseOutRepository closeOutRepository;
        private readonly IEscPosPrinter printer;
        private readonly IWebPrintResultStore store;

        public GetSystemCloseOutWebPrintResultHandler(ISystemCloseOutRepository closeOutRepository, IEscPosPrinter printer, IWebPrintResultStore store)
        {
            this.closeOutRepository = closeOutRepository;
            this.printer = printer;
            this.store = store;
        }

        protected override AbstractMessage Process(GetSystemCloseOutWebPrintResultRequest request)
        {
            var closeOut = closeOutRepository.FindById(request.SystemCloseOutId);
            var bytes = printer.GetBytes("ignored", closeOut.Preview);
            // A new GUID on every call means repeated requests for the same close-out store
            // separate entries rather than replacing one.
            var id = Guid.NewGuid();
            store.Store(id, bytes);

            // Data carries the store key, not the bytes. For close-out number 42 the filename is
            // SystemCloseOut/42.
            return new GetSystemCloseOutWebPrintResultResponse
            {
                Result = new WebPrintResultDTO
                {
                    DocumentType = WebPrintResultType.EscPos,
                    Data = $"{id}",
                    Filename = $"SystemCloseOut/{closeOut.Number}"
                }
            };
        }
    }
}
