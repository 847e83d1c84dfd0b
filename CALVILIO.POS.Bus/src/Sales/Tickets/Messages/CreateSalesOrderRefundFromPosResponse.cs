/*
 * Reply returning a SaleDTO; the constructor creates an empty one, so Sale is non-null on a new
 * message.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateSalesOrderRefundFromPosResponse : AbstractMessage
    {
        public CreateSalesOrderRefundFromPosResponse()
        {
            this.Sale = new SaleDTO();
        }

        public SaleDTO Sale { get; set; }
    }
}
