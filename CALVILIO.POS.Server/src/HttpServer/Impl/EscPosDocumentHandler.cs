/*
 * Returns a stored ESC/POS print result looked up by the guid query parameter. It answers 404 when
 * the store has nothing for it, otherwise the document's Data as binary.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class EscPosDocumentHandler : HttpHandler
{
    private readonly IWebPrintResultStore store;

    public EscPosDocumentHandler(IWebPrintResultStore store)
    {
        this.store = store;
    }

    protected override void Process()
    {
        var guid = Request.QueryString["guid"];

        store.Retrieve(new Guid(guid)).Match(ReturnNotFound, doc =>
        {
            ReturnResponse(doc.Data, ContentType.FromExtension("bin"));
        });
    }
}
