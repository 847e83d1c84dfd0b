/*
 * Reply carrying a single integer Id, which defaults to 0 until the sender assigns it.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetDocumentIdByGlobalIdResponse : AbstractMessage
    {
        public GetDocumentIdByGlobalIdResponse()
        {
            Id = 0;
        }
        public int Id { get; set; }
    }
}
