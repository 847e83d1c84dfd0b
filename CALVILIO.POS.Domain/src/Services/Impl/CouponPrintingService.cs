/*
 * Renders a coupon from the template carried in its own print data, then either sends it to a
 * named printer or wraps it as a preview. Both paths go through GetPreview. GetPreview builds the
 * template content and renders it in the application's default language, with the coupon exposed
 * to the template under the name "data".
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class CouponPrintingService : PrintingServiceBase, ICouponPrintingService
    {
        private readonly IDefaultApplicationLanguageStore languageStore;
        public CouponPrintingService(IDocumentBuilder documentBuilder, IEscPosPrinter printer, IDefaultApplicationLanguageStore languageStore) : base(documentBuilder, printer)
        {
            this.languageStore = languageStore;
        }

        public virtual void PrintCoupon(CouponPrintData data, string printerName)
        {
            string preview = GetPreview(data);
            PrintPreview(printerName, preview);
        }

        private string GetPreview(CouponPrintData data)
        {
            // The template comes from the coupon data rather than from a file, so rendering uses
            // the content-based builder path.
            string content = data.PrintTemplate.BuildTemplate();
            return GetPrintPreviewFromTemplateContent(content, languageStore.GetDefaultLanguageCode(), new DocumentDataSource("data", data));
        }

        public virtual PrintPreview GetPrintPreview(CouponPrintData data)
        {
            // The preview width is the column count stored on the coupon's template, not a fixed
            // value.
            return new EscPosPrintPreview(GetPreview(data), data.PrintTemplate.NumberOfColumns);
        }
    }
}
