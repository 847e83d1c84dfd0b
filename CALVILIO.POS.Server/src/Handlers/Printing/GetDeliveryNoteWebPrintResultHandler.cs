/*
 * Builds a downloadable web print result for a delivery note. The note is loaded by id, and a
 * print job batch is built for its own POS with the content replacement sent in the request. The
 * web print result factory then turns that batch into a result under the requested file name.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing;

public class GetDeliveryNoteWebPrintResultHandler : AutoCommitMessageHandler<GetDeliveryNoteWebPrintResultRequest>
{
    private readonly IDeliveryNoteRepository repository;
    private readonly IPrintJobBatchFactory batchFactory;
    private readonly IWebPrintResultFactory webPrintFactory;

    public GetDeliveryNoteWebPrintResultHandler(
        IDeliveryNoteRepository repository, IPrintJobBatchFactory jobFactory,
        IWebPrintResultFactory webPrintFactory, IWebAdminRepository webAdminRepository, 
        IPrintJobBatchFactory batchFactory)
    {
        this.repository = repository;
        this.webPrintFactory = webPrintFactory;
        this.batchFactory = batchFactory;
    }
    
    protected override AbstractMessage Process(GetDeliveryNoteWebPrintResultRequest request)
    {
        var note = repository.FindById(request.DeliveryNoteId);

        // The request's content replacement goes straight to the batch factory, in the argument
        // position where the preview handlers pass null.
        var job = batchFactory.Create(note.Pos, note, request.ContentReplacement);

        // obtengo el objeto de web printing generado
        var webPrintResult = webPrintFactory.Create(job, request.Filename);

        return new GetDeliveryNoteWebPrintResultResponse
        {
            Result = webPrintResult
        };
    }
}
