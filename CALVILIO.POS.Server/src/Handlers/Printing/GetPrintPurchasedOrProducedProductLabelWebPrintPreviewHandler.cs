/*
 * Renders labels for purchased or produced products into one printer byte stream with a stored
 * label layout. The factory is given the price list and an optional alternative price list, and it
 * decides how many print data items each product yields. The bytes are stored under a new GUID,
 * and an audit event lists the product names. The response carries only the GUID string, which is
 * the key for fetching the stored bytes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using static CALVILIO.POS.Bus.Printing.Messages.GetPrintPurchasedOrProducedProductLabelWebPrintPreviewRequest;
namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetPrintPurchasedOrProducedProductLabelWebPrintPreviewHandler : AutoCommitMessageHandler<GetPrintPurchasedOrProducedProductLabelWebPrintPreviewRequest>
    {
        private readonly ILabelPrintDataFactory factory;
        private readonly ILabelRepository repository;
        private readonly ILabelPrintEngine printerEngine;
        private readonly IAuditEventDAO auditory;
        private readonly IWebPrintResultStore store;

        public GetPrintPurchasedOrProducedProductLabelWebPrintPreviewHandler(ILabelPrintDataFactory factory, ILabelRepository repository, ILabelPrintEngine printerEngine, IAuditEventDAO auditory, IWebPrintResultStore store)
        {
            this.factory = factory;
            this.auditory = auditory;
            this.store = store;
            this.printerEngine = printerEngine;
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetPrintPurchasedOrProducedProductLabelWebPrintPreviewRequest request)
        {
            var label = repository.FindById(request.LabelId);
            // A null AlternativePriceListId becomes Maybe<int>.Empty; otherwise its value is
            // wrapped. This way the factory never receives a nullable value. The bytes of all
            // print data items are concatenated in order, each rendered with the same label
            // content.
            byte[] labelBytes = CreateLabels(request.Products, request.PriceListId, request.AlternativePriceListId.HasValue ? request.AlternativePriceListId.Value : Maybe<int>.Empty)
                .SelectMany(x => printerEngine.GetPrinterBytes(x, label.LabelContent))
                .ToArray();
            var guid = Guid.NewGuid();
            // The GUID in the response is the only key back to these bytes.
            store.Store(guid, labelBytes);

            // The summary text is fixed. The product names go into the details, joined by a comma
            // with no space, for example "A,B".
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Label_Print, request)
               .Text(Msg.MSG_PURCHASED_PRODUCT_LABELS_PRINTED)
               .Details(Msg.MSG_PURCHASED_PRODUCTS_PRINTED, String
                    .Join(",", request.Products.Select(x => x.ProductName).ToArray())));

            return new GetPrintPurchasedOrProducedProductLabelWebPrintPreviewResponse()
            {
                Result = new Bus.Printing.DTOs.WebPrintResultDTO()
                {
                    DocumentType = CALVILIO.POS.Common.Printing.WebPrintResultType.Label,
                    Data = guid.ToString()
                }
            };
        }

        /// <summary>
        /// SelectMany flattens the items each product yields, keeping product order. ToList runs
        /// the factory once per product before rendering begins, so the later SelectMany does not
        /// call the factory again.
        /// </summary>
        private IEnumerable<LabelPrintData> CreateLabels(IEnumerable<PurchasedOrProducedProductLabelDTO> labels, int priceListId, Maybe<int> alternativePriceListId)
        {
            return labels.SelectMany(label => factory.CreateFromPurchasedOrProducedProductLabel(label, priceListId, alternativePriceListId)).ToList();
        }
    }
}
