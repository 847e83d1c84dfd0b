/*
 * Implements IDocumentExternalInfoAPI without sending anything: Submit ignores its arguments and
 * returns the EMPTY result.
 */
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullDocumentExternalInfoAPI : IDocumentExternalInfoAPI
    {
        public DocumentExternalInfoInvoiceSubmitResult Submit(DocumentExternalInfoAction action, IHaveExternalInfo document)
        {
            return DocumentExternalInfoInvoiceSubmitResult.EMPTY;
        }
    }
}
