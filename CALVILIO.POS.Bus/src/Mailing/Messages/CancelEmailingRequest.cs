/*
 * Request carrying the id of the emailing to cancel; EmailingId starts at zero until the sender
 * sets it.
 */
namespace CALVILIO.POS.Bus.Mailing.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    
    [TypeScriptMessage(IsBlocking = true)]
    public class CancelEmailingRequest : AbstractMessage
    {
        public CancelEmailingRequest()
        {
            EmailingId = 0;
        }
        
        public int EmailingId { get; set; }
    }
}
