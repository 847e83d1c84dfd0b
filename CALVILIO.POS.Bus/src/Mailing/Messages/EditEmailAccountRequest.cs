/*
 * Edit request for the email account with the given Id, typed on EmailAccountForEditionDTO; the
 * overridden Id starts at zero.
 */
namespace CALVILIO.POS.Bus.Mailing.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Bus.Mailing.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class EditEmailAccountRequest : EditRequest<EmailAccountForEditionDTO>
    {
        public EditEmailAccountRequest() : base()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }
}
