/*
 * Request with no fields that asks to open the cash drawer.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class OpenCashdrawerRequest : AbstractMessage
    {
    }
}
