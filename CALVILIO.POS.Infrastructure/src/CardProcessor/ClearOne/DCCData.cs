/*
 * Holds the six values from a DCC reply as raw strings. FromPinpadDCC fills them and
 * ClearOneTransactionData serializes them. The constructor sets each value to empty so unfilled
 * DCC data serializes without nulls.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class DCCData
    {
        public DCCData()
        {
            Importe = "";
            ImporteDCC="";
            RatioConversion="";
            Markup="";
            Comision="";
            TxtBanco="";
        }

        public string Importe { get; set; }

        public string ImporteDCC{ get; set; }

        public string RatioConversion{ get; set; }

        public string Markup{ get; set; }

        public string Comision{ get; set; }

        public string TxtBanco{ get; set; }
    }
}
