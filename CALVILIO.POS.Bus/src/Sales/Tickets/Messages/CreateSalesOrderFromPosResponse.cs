/*
 * Reply whose SaleDTO is left unset by the constructor.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateSalesOrderFromPosResponse : AbstractMessage
    {
        public CreateSalesOrderFromPosResponse()
        {
        }

        /// <summary>
        /// Unlike the other SaleDTO replies in this namespace, nothing here creates a default, so
        /// Sale is null until assigned.
        /// </summary>
        public SaleDTO Sale { get; set; }
    }
}
