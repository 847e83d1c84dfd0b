/*
 * Reply holding one kitchen display configuration; it starts as a new empty object rather than
 * null.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using KDS.DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class GetKitchenDisplayConfigurationResponse : AbstractMessage
    {
        public GetKitchenDisplayConfigurationResponse()
        {
            Configuration = new KitchenDisplayConfigurationDTO();
        }

        public KitchenDisplayConfigurationDTO Configuration { get; set; }
    }
}
