/*
 * Loads a training session by the request's id, renders its stored preview to ESC/POS bytes,
 * stores them in the web print store under a new Guid, and answers with that Guid as text so the
 * client can fetch the result later.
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
    /// <summary>
    /// Same flow as the closeout web print, applied to a training session summary.
    /// </summary>
    public class GetTrainingSessionWebPrintResultHandler : AutoCommitMessageHandler<GetTrainingSessionWebPrintResultRequest>
    {
        private readonly ITrainingSessionRepository trainingSessionRepository;
        private readonly IEscPosPrinter printer;
        private readonly IWebPrintResultStore store;

        public GetTrainingSessionWebPrintResultHandler(ITrainingSessionRepository trainingSessionRepository, IEscPosPrinter printer, IWebPrintResultStore store)
        {
            this.trainingSessionRepository = trainingSessionRepository;
            this.printer = printer;
            this.store = store;
        }

        protected override AbstractMessage Process(GetTrainingSessionWebPrintResultRequest request)
        {
            // The request's SummaryId is looked up as a training session id.
            var session = trainingSessionRepository.FindById(request.SummaryId);
            // The first argument is the literal "ignored"; the session's Preview is what gets
            // rendered.
            var bytes = printer.GetBytes("ignored", session.Preview);
            // A fresh Guid per request keeps repeated prints of the same session from replacing
            // each other's stored bytes.
            var id = Guid.NewGuid();
            store.Store(id, bytes);

            // Unlike the closeout result, Filename is left empty. Data carries only the Guid
            // string that the bytes were stored under.
            return new GetTrainingSessionWebPrintResultResponse()
            {
                Result = new WebPrintResultDTO()
                {
                    DocumentType = WebPrintResultType.EscPos,
                    Data = $"{id}",
                    Filename = string.Empty
                }
            };
        }
    }
}
