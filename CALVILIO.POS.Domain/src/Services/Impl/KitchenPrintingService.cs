/*
 * Renders kitchen documents (order summaries, orders, cancellations, messages and display
 * preparations) from .st template files and either prints them or wraps them as ESC/POS previews.
 * Each document's template file is chosen from a base name and the document's
 * KitchenTemplateWidth, and its language comes from the document itself. Each print/preview pair
 * renders the same template with the same data, exposed as "data", so they stay in step. The one
 * exception is the summary, which is fixed to the 42-column file.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class KitchenPrintingService : PrintingServiceBase, IKitchenPrintingService
    {
        /// <summary>
        /// A full file name, unlike the base names below, which get their width suffix from
        /// GetTemplateName.
        /// </summary>
        public const string SUMMARY_TEMPLATE_42 = "OrderSummary_42.st";
        public const string ORDER_TEMPLATE = "Order";
        public const string CANCELLATION_TEMPLATE = "Cancellation";
        public const string MESSAGE_TEMPLATE = "Message";
        public const string DISPLAY_PREPARATION_TEMPLATE = "KitchenDisplayOrder";
        public KitchenPrintingService(IDocumentBuilder documentBuilder, IEscPosPrinter printer) : base(documentBuilder, printer)
        {
        }

        public virtual void PrintSummary(PrinterPreparation preparation, string printerName)
        {
            // The summary ignores the preparation's TemplateWidth and always uses the 42-column
            // template.
            PrintFromTemplateFile(SUMMARY_TEMPLATE_42, printerName, preparation.LanguageCode, new DocumentDataSource("data", preparation));
        }

        public virtual PrintPreview GetSummaryPreview(PrinterPreparation preparation)
        {
            // The preview width is fixed at 42 columns to match the summary template.
            return new EscPosPrintPreview(GetPrintPreviewFromTemplateFile(SUMMARY_TEMPLATE_42, preparation.LanguageCode, new DocumentDataSource("data", preparation)),
                GetNumberOfColumns(KitchenTemplateWidth.Columns42));
        }

        public virtual void PrintOrder(PrinterPreparation preparation, string printerName)
        {
            PrintFromTemplateFile(GetTemplateName(ORDER_TEMPLATE, preparation.TemplateWidth), 
                printerName, 
                preparation.LanguageCode, 
                new DocumentDataSource("data", preparation));
        }

        public virtual PrintPreview GetOrderPreview(PrinterPreparation preparation)
        {
            return new EscPosPrintPreview(GetPrintPreviewFromTemplateFile(GetTemplateName(ORDER_TEMPLATE, preparation.TemplateWidth), 
                preparation.LanguageCode, 
                new DocumentDataSource("data", preparation)),
                GetNumberOfColumns(preparation.TemplateWidth));
        }

        public virtual void PrintCancellation(PrinterPreparation preparation, string printerName)
        {
            PrintFromTemplateFile(GetTemplateName(CANCELLATION_TEMPLATE, preparation.TemplateWidth), printerName, preparation.LanguageCode, new DocumentDataSource("data", preparation));
        }

        public virtual PrintPreview GetCancellationPreview(PrinterPreparation preparation)
        {
            return new EscPosPrintPreview(GetPrintPreviewFromTemplateFile(GetTemplateName(CANCELLATION_TEMPLATE, preparation.TemplateWidth), 
                preparation.LanguageCode, 
                new DocumentDataSource("data", preparation)),
                GetNumberOfColumns(preparation.TemplateWidth));
        }

        public virtual void PrintMessage(KitchenMessage message, string printerName)
        {
            PrintFromTemplateFile(GetTemplateName(MESSAGE_TEMPLATE, message.TemplateWidth), printerName, message.LanguageCode, new DocumentDataSource("data", message));
        }

        public virtual PrintPreview GetMessagePreview(KitchenMessage message)
        {
            return new EscPosPrintPreview(GetPrintPreviewFromTemplateFile(GetTemplateName(MESSAGE_TEMPLATE, message.TemplateWidth), 
                message.LanguageCode, 
                new DocumentDataSource("data", message)),
                GetNumberOfColumns(message.TemplateWidth));
        }

        /// <summary>
        /// Columns33 maps to 33, and every other width maps to 42.
        /// </summary>
        private static int GetNumberOfColumns(KitchenTemplateWidth width)
        {
            if (width != KitchenTemplateWidth.Columns33)
            {
                return 42;
            }
            return 33;
        }

        public void PrintPreparation(PreparationPrintData preparation, string printerName)
        {
            // The preparation must have a non-null, non-empty Items collection before anything is
            // rendered.
            Check.Require( preparation.Items != null && preparation.Items.Any(), "Si voy a imprimir me tienen que enviar algo que imprimir" );

            PrintFromTemplateFile(GetTemplateName(DISPLAY_PREPARATION_TEMPLATE, preparation.TemplateWidth), printerName, preparation.LanguageCode, new DocumentDataSource("data", preparation));
        }

        /// <summary>
        /// Appends a width suffix and the .st extension to a base name. For example, "Order" with
        /// Columns33 becomes "Order.st", with Columns42 becomes "Order_42.st", and with Columns48
        /// becomes "Order_48.st".
        /// </summary>
        private static string GetTemplateName(string template, KitchenTemplateWidth width)
        {
            switch (width)
            {
                case KitchenTemplateWidth.Columns33:
                    return template + ".st";
                case KitchenTemplateWidth.Columns42:
                    return template + "_42.st";
                case KitchenTemplateWidth.Columns48:
                    return template + "_48.st";
            }
            // Any enum value outside these three widths throws, so a new width needs a case here
            // and its own template files.
            throw new ArgumentOutOfRangeException("width", width, null);
        }
    }
}
