/*
 * Asks to validate an audit query, reusing the generic ValidateRequest base with AuditQueryDTO as
 * data. Unlike the other messages here, it is marked IsBlocking = true.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using POS.Common;
    using DTOs;
    using SystemManagement.Messages;

    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateAuditQueryRequest : ValidateRequest<AuditQueryDTO>
    {
        public ValidateAuditQueryRequest()
        {
            Data = new AuditQueryDTO();
        }

        /// <summary>
        /// Overrides the base Data property; the constructor fills it with an empty query so it is
        /// never null on a new instance.
        /// </summary>
        public override AuditQueryDTO Data { get; set; }
    }
}
