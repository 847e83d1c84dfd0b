/*
 * Asks for the configuration of one kitchen display by its id, which defaults to 0.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class GetKitchenDisplayConfigurationRequest : AbstractMessage
    {
        public GetKitchenDisplayConfigurationRequest()
        {
            DisplayId = 0;
        }

        public int DisplayId { get; set; }
    }
}
