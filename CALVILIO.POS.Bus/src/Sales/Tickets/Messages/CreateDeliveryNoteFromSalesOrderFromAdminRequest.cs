/*
 * Request and response pair for one operation. The request carries a
 * CreateDeliveryNoteFromSalesOrderFromAdminParamsDTO and the response a SaleDTO. Each constructor
 * creates its DTO empty, so neither member starts as null.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateDeliveryNoteFromSalesOrderFromAdminRequest : AbstractMessage
    {
        public CreateDeliveryNoteFromSalesOrderFromAdminRequest()
        {
            // Params starts as an empty DTO, so a sender can set its members without first
            // assigning the object.
            this.Params = new CreateDeliveryNoteFromSalesOrderFromAdminParamsDTO();
        }

        public CreateDeliveryNoteFromSalesOrderFromAdminParamsDTO Params { get; set; }
    }

    [TypeScriptMessage]
    public class CreateDeliveryNoteFromSalesOrderFromAdminResponse : AbstractMessage
    {
        public CreateDeliveryNoteFromSalesOrderFromAdminResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
