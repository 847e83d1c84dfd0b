/*
 * Edit request for the emailing with the given Id, typed on EmailingForEditionDTO; the overridden
 * Id starts at zero.
 */
namespace CALVILIO.POS.Bus.Mailing.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Bus.Mailing.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class EditEmailingRequest : EditRequest<EmailingForEditionDTO>
    {
        public EditEmailingRequest() : base()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }
}
