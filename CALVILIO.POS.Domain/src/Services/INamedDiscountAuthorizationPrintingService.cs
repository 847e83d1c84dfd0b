/*
 * Prints a named discount authorization to a printer, in the language given by a language code.
 */
using CALVILIO.POS.Domain.Printing.Data;

namespace CALVILIO.POS.Domain.Services
{
    public interface INamedDiscountAuthorizationPrintingService
    {
        void PrintAuthorization(string languageCode, NamedDiscountAutorizationData data, string printerName);
    }
}
