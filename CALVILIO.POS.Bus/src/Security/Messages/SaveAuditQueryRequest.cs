/*
 * Asks to save one audit query; Query starts as a new AuditQueryDTO, so it is never null on a new
 * instance.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class SaveAuditQueryRequest : AbstractMessage
    {
        public SaveAuditQueryRequest()
        {
            Query = new AuditQueryDTO();
        }

        public AuditQueryDTO Query { get; set; }
    }
}
