/*
 * XML integration service used when the service is not enabled. Import and validation both report
 * failure with a localized "not enabled" message. The string export methods return that same
 * message text in place of exported data. The file export methods do nothing.
 */
using CALVILIO.POS.Bus.IntegrationServices;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class NullXmlIntegrationService : IXmlIntegrationService
    {
        /// <summary>
        /// The XML content is ignored, and the result is always a Failure carrying the not-enabled
        /// message.
        /// </summary>
        public ImportResult Import(string xmlContent)
        {
            return ImportResult.Failure(Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_IS_NOT_ENABLED));
        }

        public ImportResult Validate(string xmlContent)
        {
            return ImportResult.Failure(Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_IS_NOT_ENABLED));
        }

        public string ExportAllToString(ExportDataParamsDTO @params, bool requireLicense)
        {
            return Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_IS_NOT_ENABLED);
        }

        public string ExportMasterDataToString(ExportMasterDataParamsDTO @params)
        {
            return Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_IS_NOT_ENABLED);
        }
        public string ExportOpenedTickets(ExportOpenedTicketsParamsDTO @params)
        {
            return Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_IS_NOT_ENABLED);
        }
        public string ExportProductImagesToString(int[] productIds)
        {
            return Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_IS_NOT_ENABLED);
        }
        /// <summary>
        /// This and every other ExportToFile overload has an empty body, so no file is written and
        /// no error is raised.
        /// </summary>
        public void ExportToFile(Invoice invoice)
        {
        }

        public void ExportToFile(PosCloseOut closeOut)
        {
        }

        public void ExportToFile(SystemCloseOut closeOut)
        {
            
        }

        public void ExportToFile(CashTransaction transaction)
        {
            
        }

        public void ExportToFile(DeliveryNote deliveryNote)
        {
        }

        public void ExportToFile(SalesOrder salesOrder)
        {
            
        }

        public void ExportToFile(PurchaseOrder purchaseOrder)
        {
            
        }

        public void ExportToFile(IncomingDeliveryNote incomingDeliveryNote)
        {
            

        }

        public void ExportToFile(PurchaseInvoice purchaseInvoice)
        {
        }
    }
}
