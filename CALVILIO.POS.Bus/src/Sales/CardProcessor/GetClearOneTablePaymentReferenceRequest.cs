/*
 * Request keyed by a POS id and a table payment reference string, which default to 0 and an empty
 * string. Unlike most messages here, it has no TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.CardProcessor
{
    public class GetClearOneTablePaymentReferenceRequest : AbstractMessage
    {
        public GetClearOneTablePaymentReferenceRequest()
        {
            PosId = 0;
            TablePaymentReference = "";
        }

        public int PosId { get; set; }
        public string TablePaymentReference { get; set; }
    }
}
