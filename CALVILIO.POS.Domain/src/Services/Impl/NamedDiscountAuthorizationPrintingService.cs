/*
 * Prints a named discount authorization slip from a fixed 42-column template file. It uses the
 * language the caller supplies and exposes the authorization data to the template as "data".
 */
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Printing.Data;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class NamedDiscountAuthorizationPrintingService : PrintingServiceBase, INamedDiscountAuthorizationPrintingService
    {
        public const string AUTH_TEMPLATE = "NamedDiscountAuthorization_42.st";
        public NamedDiscountAuthorizationPrintingService(IDocumentBuilder documentBuilder, IEscPosPrinter printer) : base(documentBuilder, printer)
        {
        }

        public void PrintAuthorization(string languageCode, NamedDiscountAutorizationData data, string printerName)
        {
            PrintFromTemplateFile(AUTH_TEMPLATE, printerName, languageCode, new DocumentDataSource("data", data));
        }
    }
}
