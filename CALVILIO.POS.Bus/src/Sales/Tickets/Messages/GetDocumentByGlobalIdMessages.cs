/*
 * Request and response pair. The request takes a Guid and a SerializationFormat. The response
 * returns a single string in Data.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    [TypeScriptMessage]
    public class GetDocumentByGlobalIdRequest : AbstractMessage
    {
        public GetDocumentByGlobalIdRequest()
        {
            // Both members get defaults here: GlobalId starts as Guid.Empty and Format starts as
            // SerializationFormat.Json, until the caller sets them.
            this.GlobalId = Guid.Empty;
            Format = SerializationFormat.Json;
        }

        public Guid GlobalId { get; set; }

        public SerializationFormat Format { get; set; }
    }

    [TypeScriptMessage]
    public class GetDocumentByGlobalIdResponse : AbstractMessage
    {
        public GetDocumentByGlobalIdResponse()
        {
            // Data starts as string.Empty rather than null, so string operations on it need no
            // null check.
            Data = string.Empty;
        }
        public string Data { get; set; }
    }
}
