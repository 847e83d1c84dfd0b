/*
 * Response with no members of its own and an empty constructor.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class DeleteCashActivityResponse : AbstractMessage
    {
        public DeleteCashActivityResponse()
        {
        }
    }
}
