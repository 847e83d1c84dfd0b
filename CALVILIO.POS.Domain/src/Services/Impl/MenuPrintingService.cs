/*
 * Prints a menu by rendering the MenuPreview template in the application's default language and
 * sending the result to a printer one or more times.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class MenuPrintingService : PrintingServiceBase, IMenuPrintingService
    {
        private const string MENU_PREVIEW_TEMPLATE = "MenuPreview";
        private readonly IDefaultApplicationLanguageStore languageStore;

        public MenuPrintingService(IDocumentBuilder documentBuilder, IEscPosPrinter printer, IDefaultApplicationLanguageStore languageStore) : base(documentBuilder, printer)
        {
            this.languageStore = languageStore;
        }

        public void PrintMenu(MenuPrintData printData, string printerName, int copies)
        {
            // The menu is rendered once and the same text is printed for each copy. A copies value
            // of zero or less prints nothing.
            string preview = GetPrintMenuPreview(printData);
            for (int i = 0; i < copies; i++)
            {
                PrintPreview(printerName, preview);
            }
        }

        public string GetPrintMenuPreview(MenuPrintData printData)
        {
            // The data source is built from printData without the "data" name that the other
            // printing services pass.
            return GetPrintPreviewFromTemplateFile(MENU_PREVIEW_TEMPLATE, languageStore.GetDefaultLanguageCode(), new DocumentDataSource(printData));
        }
    }
}
