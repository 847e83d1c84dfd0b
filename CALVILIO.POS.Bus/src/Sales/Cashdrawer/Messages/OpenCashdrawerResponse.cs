/*
 * Response to OpenCashdrawerRequest. It adds no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class OpenCashdrawerResponse : AbstractMessage
    {
    }
}
