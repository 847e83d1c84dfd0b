/*
 * Prints a sample label on a named printer. The factory turns the request's sample label into
 * print data, and the label engine prints it with the sample's own LabelContent. Nothing is
 * audited or stored.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    /// <summary>
    /// Handler para la impresión de muestras de etiquetas
    /// </summary>
    public class PrintSampleLabelHandler : AutoCommitMessageHandler<PrintSampleLabelRequest>
    {
        private readonly ILabelPrintEngine printerEngine;
        private readonly ILabelPrintDataFactory factory;

        public PrintSampleLabelHandler(ILabelPrintEngine printerEngine, ILabelPrintDataFactory factory)
        {
            this.printerEngine = printerEngine;
            this.factory = factory;
        }

        /// <summary>
        /// The sample label supplies both the print data, through the factory, and the LabelContent
        /// passed to the engine.
        /// </summary>
        protected override AbstractMessage Process(PrintSampleLabelRequest request)
        {
            printerEngine.Print(
                request.PrinterName,
                factory.CreateFromSampleLabel(request.SampleLabel),
                request.SampleLabel.LabelContent);

            return new PrintSampleLabelResponse();
        }
    }
}
