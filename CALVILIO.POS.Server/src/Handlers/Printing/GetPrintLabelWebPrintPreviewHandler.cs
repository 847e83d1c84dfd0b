/*
 * Turns a request listing products and copy counts into one printer byte stream for a stored label
 * layout. The bytes go into the web print store under a new GUID, and an audit event is recorded.
 * Each label is expanded into one print data item per copy, and the engine renders every item with
 * the same label content. The response carries only the GUID as text, which is the key for
 * fetching the stored bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;
using System.Linq;
namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetPrintLabelWebPrintPreviewHandler : AutoCommitMessageHandler<GetPrintLabelWebPrintPreviewRequest>
    {
        private readonly ILabelPrintEngine printerEngine;
        private readonly ILabelRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly ILabelPrintDataFactory factory;
        private readonly IWebPrintResultStore store;

        public GetPrintLabelWebPrintPreviewHandler(ILabelPrintEngine printerEngine, ILabelRepository repository, IAuditEventDAO auditory, ILabelPrintDataFactory factory, IWebPrintResultStore store)
        {
            this.printerEngine = printerEngine;
            this.factory = factory;
            this.store = store;
            this.auditory = auditory;
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetPrintLabelWebPrintPreviewRequest request)
        {
            var label = repository.FindById(request.LabelId);

            // The byte arrays of all copies are concatenated in request order. For example, labels
            // A×2 and B×1 give the bytes for A, A and B back to back.
            byte[] labelBytes = CreateLabelsPrintData(request)
                .SelectMany(x => printerEngine.GetPrinterBytes(x, label.LabelContent))
                .ToArray();

            // The bytes are stored before the GUID is returned, because the response holds no
            // label data of its own.
            var guid = Guid.NewGuid();
            store.Store(guid, labelBytes);

            // The audit text gets the total copy count and the product names joined by ", ". For
            // A×2 and B×1 that is 3 and "A, B".
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Label_Print, request)
                .Text(Msg.MSG_LABELS_PRINTED, request.Labels.Sum(x => x.Quantity), String
                    .Join(", ", request.Labels.Select(x => x.ProductName).ToArray())));

            return new GetPrintLabelWebPrintPreviewResponse()
            {
                Result = new Bus.Printing.DTOs.WebPrintResultDTO()
                {
                    DocumentType = CALVILIO.POS.Common.Printing.WebPrintResultType.Label,
                    Data = guid.ToString()
                }
            };
        }

        /// <summary>
        /// Calls the factory Quantity times for each label, so a quantity of 0 or less adds
        /// nothing. It returns a filled list, so every factory call finishes before any rendering
        /// starts.
        /// </summary>
        private System.Collections.Generic.IEnumerable<LabelPrintData> CreateLabelsPrintData(GetPrintLabelWebPrintPreviewRequest request)
        {
            var result = new System.Collections.Generic.List<LabelPrintData>();
            foreach (var label in request.Labels)
            {
                for (int i = 0; i < label.Quantity; i++)
                {
                    result.Add(factory.CreateFromProductLabel(label));
                }
            }
            return result;
        }
    }
}
