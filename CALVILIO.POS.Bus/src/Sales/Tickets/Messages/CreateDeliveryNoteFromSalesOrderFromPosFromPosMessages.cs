/*
 * Request and response pair. The request wraps a CreateDeliveryNoteFromSalesOrderParamsFromPosDTO
 * and the response returns a SaleDTO. Both are created empty in their constructors, so new
 * messages carry non-null members.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class CreateDeliveryNoteFromSalesOrderFromPosRequest : AbstractMessage
    {
        public CreateDeliveryNoteFromSalesOrderFromPosRequest()
        {
            // An empty params object lets a caller assign fields on Params straight after
            // construction.
            this.Params = new CreateDeliveryNoteFromSalesOrderParamsFromPosDTO();
        }

        public CreateDeliveryNoteFromSalesOrderParamsFromPosDTO Params { get; set; }
    }

    [TypeScriptMessage]
    public class CreateDeliveryNoteFromSalesOrderFromPosResponse : AbstractMessage
    {
        public CreateDeliveryNoteFromSalesOrderFromPosResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
