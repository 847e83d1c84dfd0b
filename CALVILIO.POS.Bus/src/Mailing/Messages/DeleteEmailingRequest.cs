/*
 * Request, marked IsBlocking, to delete an emailing by Id; the overridden Id starts at zero until
 * the sender sets it.
 */
namespace CALVILIO.POS.Bus.Mailing.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Bus.Mailing.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteEmailingRequest : DeleteRequest<EmailingInListDTO>
    {
        public DeleteEmailingRequest()
            : base()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }
}
