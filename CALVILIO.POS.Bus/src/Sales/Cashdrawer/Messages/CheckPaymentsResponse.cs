/*
 * Wraps a single PaymentsStatusDTO result, created empty in the constructor so Result is never
 * null on a new instance.
 */
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

[TypeScriptMessage]
public class CheckPaymentsResponse : AbstractMessage
{
    public PaymentsStatusDTO Result { get; set; }

    public CheckPaymentsResponse()
    {
        Result = new PaymentsStatusDTO();
    }
}
