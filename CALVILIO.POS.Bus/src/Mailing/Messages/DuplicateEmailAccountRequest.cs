/*
 * Request to duplicate the email account with the given Id; the overridden Id starts at zero until
 * the sender sets it.
 */
namespace CALVILIO.POS.Bus.Mailing.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Bus.Mailing.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class DuplicateEmailAccountRequest : DuplicateRequest<EmailAccountForEditionDTO>
    {
        public DuplicateEmailAccountRequest() : base()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }
}
