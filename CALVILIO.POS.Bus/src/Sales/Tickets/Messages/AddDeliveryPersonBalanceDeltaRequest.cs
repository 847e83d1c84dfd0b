/*
 * Asks to change one delivery person's balance by a decimal amount, with a reason text. All fields
 * start at zero or empty string.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class AddDeliveryPersonBalanceDeltaRequest : AbstractMessage
    {
        public AddDeliveryPersonBalanceDeltaRequest()
        {
            DeliveryPersonId = 0;
            Delta = 0;
            Reason = string.Empty;
        }

        public int DeliveryPersonId { get; set; }

        /// <summary>
        /// Signed decimal; nothing here limits its sign or size.
        /// </summary>
        public decimal Delta { get; set; }

        public string Reason { get; set; }
    }
}
