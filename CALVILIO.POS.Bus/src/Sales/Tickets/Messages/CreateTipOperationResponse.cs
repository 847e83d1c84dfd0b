/*
 * Reply carrying a TipOperationDTO; the constructor creates an empty one, so Operation is non-null
 * until replaced.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateTipOperationResponse : AbstractMessage
    {
        public CreateTipOperationResponse()
        {
            Operation = new TipOperationDTO();
        }

        public TipOperationDTO Operation { get; set; }
    }
}
