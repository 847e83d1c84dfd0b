using PosMessages = CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    /// <summary>
    /// Response to setting margins; it carries no data.
    /// </summary>
    [TypeScriptMessage]
    public class SetProductMarginsResponse : PosMessages.AbstractMessage
    {
        public SetProductMarginsResponse()
        {
        }
    }
}
