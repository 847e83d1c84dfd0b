/*
 * Submits a document that has external info for a given action and returns the submit result.
 */
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.Services
{
    public interface IDocumentExternalInfoAPI
    {
        DocumentExternalInfoInvoiceSubmitResult Submit(DocumentExternalInfoAction action, IHaveExternalInfo document);
    }
}
