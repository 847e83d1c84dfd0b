/*
 * Renders one sample label from a label definition carried in the request itself, so there is no
 * repository lookup and no audit entry. It stores the printer bytes under a new GUID and returns
 * that GUID as a label web print result.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;
namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetPrintSampleLabelWebPrintPreviewHandler : AutoCommitMessageHandler<GetPrintSampleLabelWebPrintPreviewRequest>
    {
        private readonly ILabelPrintEngine printerEngine;
        private readonly ILabelPrintDataFactory factory;
        private readonly IWebPrintResultStore store;

        public GetPrintSampleLabelWebPrintPreviewHandler(ILabelPrintEngine printerEngine, ILabelPrintDataFactory factory, IWebPrintResultStore store)
        {
            this.printerEngine = printerEngine;
            this.factory = factory;
            this.store = store;
        }

        protected override AbstractMessage Process(GetPrintSampleLabelWebPrintPreviewRequest request)
        {
            var labelPrintData = factory.CreateFromSampleLabel(request.SampleLabel);
            // The layout is taken from request.SampleLabel.LabelContent rather than from a stored
            // label, so a layout that has not been saved can still be previewed.
            byte[] labelBytes = printerEngine.GetPrinterBytes(labelPrintData, request.SampleLabel.LabelContent);

            // The GUID string in the response is the only way to fetch these bytes from the store
            // later.
            var guid = Guid.NewGuid();
            store.Store(guid, labelBytes);

            return new GetPrintSampleLabelWebPrintPreviewResponse()
            {
                Result = new Bus.Printing.DTOs.WebPrintResultDTO()
                {
                    DocumentType = CALVILIO.POS.Common.Printing.WebPrintResultType.Label,
                    Data = guid.ToString()
                }
            };
        }
    }
}
