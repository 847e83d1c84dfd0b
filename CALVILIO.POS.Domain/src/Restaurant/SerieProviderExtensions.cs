/*
 * Maps a document type to the provider call that returns its numbering serie, passing the training
 * flag through unchanged. Invoices and refunds share one provider method each, told apart by a
 * boolean. Delivery notes and sales orders have their own calls.
 */
using System;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Domain.Restaurant
{
    public static class SerieProviderExtensions
    {
        /// <summary>
        ///     Obtiene la serie correspondiente al tipo de documento.
        /// </summary>
        public static Serie GetSerie(this ISerieProvider provider, DocumentType type, bool isForTraining)
        {
            switch (type)
            {
                // The first boolean selects the basic (true) or standard (false) serie; the refund
                // cases below use the same pairing.
                case DocumentType.BasicInvoice:
                    return provider.GetInvoiceSerie(true, isForTraining);
                case DocumentType.StandardInvoice:
                    return provider.GetInvoiceSerie(false, isForTraining);
                case DocumentType.DeliveryNote:
                    return provider.GetDeliveryNoteSerie(isForTraining);
                case DocumentType.BasicRefund:
                    return provider.GetRefundSerie(true, isForTraining);
                case DocumentType.StandardRefund:
                    return provider.GetRefundSerie(false, isForTraining);
                case DocumentType.SalesOrder:
                    return provider.GetSalesOrderSerie(isForTraining);
                default:
                    // Any document type not listed above throws ArgumentOutOfRangeException naming
                    // the type parameter.
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
