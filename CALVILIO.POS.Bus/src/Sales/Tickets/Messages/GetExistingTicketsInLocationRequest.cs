/*
 * Request made of an integer sale-center id and a location name string. The constructor gives them
 * defaults of 0 and string.Empty.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetExistingTicketsInLocationRequest : AbstractMessage
    {
        public GetExistingTicketsInLocationRequest()
        {
            this.SaleCenterId = 0;
            // SaleLocationName starts as string.Empty rather than null, so string operations on it
            // need no null check.
            this.SaleLocationName = string.Empty;
        }

        public int SaleCenterId { get; set; }

        public string SaleLocationName { get; set; }
    }
}
