/*
 * Request to duplicate the emailing with the given Id; the overridden Id starts at zero until the
 * sender sets it.
 */
namespace CALVILIO.POS.Bus.Mailing.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Bus.Mailing.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class DuplicateEmailingRequest : DuplicateRequest<EmailingForEditionDTO>
    {
        public DuplicateEmailingRequest() : base()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }
}
