/*
 * Request, marked IsBlocking, to delete an email account by Id; the overridden Id starts at zero,
 * so an unset request carries id 0.
 */
namespace CALVILIO.POS.Bus.Mailing.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Bus.Mailing.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteEmailAccountRequest : DeleteRequest<EmailAccountInListDTO>
    {
        public DeleteEmailAccountRequest()
            : base()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }
}
