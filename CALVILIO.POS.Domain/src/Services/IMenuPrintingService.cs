/*
 * Prints MenuPrintData to a named printer in a given number of copies, or returns a string
 * preview.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Services;

public interface IMenuPrintingService
{
    void PrintMenu(MenuPrintData printData, string printerName, int copies);

    string GetPrintMenuPreview(MenuPrintData printData);
}
