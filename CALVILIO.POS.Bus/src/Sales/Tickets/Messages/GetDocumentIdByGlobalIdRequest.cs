/*
 * Request that holds GlobalId as a string, unlike the Guid used by GetDocumentByGlobalIdRequest,
 * together with an EntityType.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages {
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using static CALVILIO.POS.Common.BarcodeEncoder;

    [TypeScriptMessage]
    public class GetDocumentIdByGlobalIdRequest : AbstractMessage {
        public GetDocumentIdByGlobalIdRequest() {
            GlobalId = "";
            // Type defaults to EntityType.Payment when the sender does not set it.
            Type = EntityType.Payment;
        }

        public string GlobalId { get; set; }

        public EntityType Type { get; set; }
    }
}
